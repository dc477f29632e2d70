using System;

namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// Represents the SQL Server implementation of <see cref="BprInstSubProStateProvider"/>.
	/// </summary> 
	[System.ComponentModel.DataObject]
	[CLSCompliant(true)] 
	public class SqlBprInstSubProStateProvider : SqlBprInstSubProStateProviderBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the "SqlBprInstSubProStateProvider" class.
		/// </summary><param name="connectionString"></param><param name="useStoredProcedure"></param><param name="providerInvariantName"></param>
		public SqlBprInstSubProStateProvider(string connectionString, bool useStoredProcedure, string providerInvariantName) :
			base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}


		#endregion
	}
}
