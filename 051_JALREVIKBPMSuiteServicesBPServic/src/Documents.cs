/*
 * Two wrappers run stored procedures that record a process-instance id against a transaction, one
 * on the BPMSuite service and one on the sandbox service, which also takes the instance id.
 */
using Elrevio.LorneZa.Helpers.Data;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
	public static class Documents
	{
		public static void UpdatePngInsIdJalrevikBPMSuite(int piTrxId, int piPngInsId)
		{
			
			DataHelper.SPExecuteNonQuery(EService.Org0001_JALREVIK_BPMSuite, "PCS_GD_UpdatePngInsId", piTrxId, piPngInsId);
		}

		public static void UpdatePngInsIdJalrevikAnalyze(int piTrxId, int piPngInsId, int piInsId)
		{
			DataHelper.SPExecuteNonQuery(EService.Org0001_JALREVIK_BPMSuite_SandBox, "PCS_GD_DocumentsUpdatePngInsId", piTrxId, piPngInsId, piInsId);
		}
	}

}
