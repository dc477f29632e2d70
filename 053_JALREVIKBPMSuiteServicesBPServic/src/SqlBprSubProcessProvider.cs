/*
 * Adds no members of its own: all data behaviour comes from the base class, and the DataObject
 * attribute exposes the class to design-time data-binding tools.
 */
using System;
using System.ComponentModel;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// MSSQL implementation of BprSubProcessProviderBase
	/// </summary>
	[DataObject(true)]
    [CLSCompliant(true)]
	public class SqlBprSubProcessProvider : SqlBprSubProcessProviderBase
	{
		#region Constructors

		/// <summary>
		/// Passes all three arguments unchanged to the base constructor without checking them, so
		/// any handling of null or empty values happens there.
		/// </summary>
		public SqlBprSubProcessProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
            : base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
		#endregion
	}
}
