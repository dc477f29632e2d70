namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// SQL Server implementation of the <see cref="SqlBprLogsActivityProviderBase"/> provider.
	/// </summary>
	[System.ComponentModel.DataObject]
	[System.CLSCompliant(true)]
	public class SqlBprLogsActivityProvider : SqlBprLogsActivityProviderBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBprLogsActivityProvider"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="useStoredProcedure">True to use stored procedures, false to use text queries.</param>
		/// <param name="providerInvariantName">Name of the provider invariant.</param>
		public SqlBprLogsActivityProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
	}//End Class
}
