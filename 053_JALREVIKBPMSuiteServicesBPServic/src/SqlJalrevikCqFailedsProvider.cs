namespace JALREVIK.BPMSuite.Services.BPService.Data.SqlClient
{
	/// <summary>
	/// The SqlClient provider of JalrevikCqFaileds (missing from the first commit, like its neighbours).
	/// </summary>
	[System.ComponentModel.DataObject]
	[System.CLSCompliant(true)]
	public class SqlJalrevikCqFailedsProvider : SqlJalrevikCqFailedsProviderBase
	{
		public SqlJalrevikCqFailedsProvider(string connectionString, bool useStoredProcedure, string providerInvariantName)
			: base(connectionString, useStoredProcedure, providerInvariantName)
		{
		}
	}
}
