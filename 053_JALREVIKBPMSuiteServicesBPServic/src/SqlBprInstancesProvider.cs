/*
 * Provides a concrete, instantiable SQL data source for BprInstances that declares no members of
 * its own, so everything it does is inherited from SqlBprInstancesProviderBase.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;

using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// This class is the datasource for BprInstances
	/// </summary>
	[CLSCompliant(true)]
	[DataObject]
	public class SqlBprInstancesProvider : SqlBprInstancesProviderBase
	{
		/// <summary>
		/// Hands all three settings unchanged and unchecked to the base constructor; any handling
		/// of null or empty values is the base class's.
		/// </summary>
		public SqlBprInstancesProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
	}
}
