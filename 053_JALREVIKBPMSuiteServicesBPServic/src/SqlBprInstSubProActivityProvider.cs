/*
 * Declares a provider class that adds no behavior to SqlBprInstSubProActivityProviderBase and
 * passes its connection settings unchanged to that base.
 */
using System;
using System.Data.Common;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// DataObject lets design-time data-binding tools offer this class as a data source.
	/// </summary>
	[System.ComponentModel.DataObject]
	[System.CLSCompliant(true)]
	public class SqlBprInstSubProActivityProvider : SqlBprInstSubProActivityProviderBase
	{
		public SqlBprInstSubProActivityProvider(string connectionString, bool useStoredProcedure, string providerInvariantName) : base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}

	}
}
