namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// SQL Server implementation of the <see cref="SqlBpeInsStateProviderBase"/> provider.
	/// </summary>
	[System.ComponentModel.DataObject]
	[System.CLSCompliant(true)]
	public class SqlBpeInsStateProvider : SqlBpeInsStateProviderBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlBpeInsStateProvider"/> class.
		/// </summary>
		/// <param name="connectionString">The connection string.</param>
		/// <param name="useStoredProcedure">True to use stored procedures, false to use text queries.</param>
		/// <param name="providerInvariantName">Name of the provider invariant.</param>
		public SqlBpeInsStateProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
	}//End Class
}
