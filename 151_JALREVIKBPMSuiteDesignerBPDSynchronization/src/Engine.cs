using System.Data;
using Elrevio.LorneZa.Helpers.Data;

namespace JALREVIK.BPMSuite.Designer.BPDSynchronization
{
    /// <summary>
    /// Synchronization of business process definitions into the process repository (BpRepository):
    /// the designer service 047 calls it directly for the BPMN definitions and, through its mapper
    /// (Resources/PBREI.mapper), for the methods the deployer 015 invokes by name. Each method runs
    /// one BPD_SZ_* stored procedure, arguments in the procedure's order.
    /// </summary>
    public class Engine
    {
        private const EService Repository = EService.BpRepository;

        /// <summary>Checks the synchronization user; the procedure refuses unknown users.</summary>
        public string Connect(string pszUsrId, string pszUsrPwd)
        {
            return DataHelper.SPExecuteDataSet(Repository, "BPD_SZ_Connect", pszUsrId, pszUsrPwd).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>A new process id (PngId), returned as text.</summary>
        public string BusinessProcessGetNewPngId(string pszUsrId, string pszUsrPwd)
        {
            return DataHelper.SPExecuteDataSet(Repository, "BPD_SZ_BusinessProcessGetNewPngId", pszUsrId, pszUsrPwd).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>Stores a version of a process definition (compressed by the caller).</summary>
        public void BusinessProcessAdd(string pszUsrId, string pszUsrPwd, int piPngId, int piVersionId, string pszPngDescription,
            string pszPngDefinition, string pszServerId, int piVersionActive)
        {
            DataHelper.SPExecuteNonQuery(Repository, "BPD_SZ_BusinessProcessAdd", pszUsrId, pszUsrPwd, piPngId, piVersionId,
                pszPngDescription, pszPngDefinition, pszServerId, piVersionActive);
        }

        /// <summary>Links a business rule state to a process version.</summary>
        public void BusinessRulesStateAdd(int piBrId, int piPngId, int piProdId, int piVersionId, int piSstId)
        {
            DataHelper.SPExecuteNonQuery(Repository, "BPD_SZ_BusinessRulesStateAdd", piBrId, piPngId, piProdId, piVersionId, piSstId);
        }

        /// <summary>Removes the BPMN definitions of a process version.</summary>
        public void BusinessProcessBPMNDel(int piPngId, int piVersionId)
        {
            DataHelper.SPExecuteNonQuery(Repository, "BPD_SZ_BusinessProcessBPMNDel", piPngId, piVersionId);
        }

        /// <summary>Stores the BPMN definition and diagram of one (sub)process net of a version.</summary>
        public void BusinessProcessBPMNAdd(int piPngId, int piVersionId, string pszPbpxDefinition, string pszPbpxDefinitionDiag,
            string pszStartLinks, string pszNetId, string pszParentNetId, string pszProcessName, int piLevelNet)
        {
            DataHelper.SPExecuteNonQuery(Repository, "BPD_SZ_BusinessProcessBPMNAdd", piPngId, piVersionId, pszPbpxDefinition,
                pszPbpxDefinitionDiag, pszStartLinks, pszNetId, pszParentNetId, pszProcessName, piLevelNet);
        }
    }
}
