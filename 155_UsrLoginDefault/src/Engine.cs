using System.Data;
using Elrevio.LorneZa.Helpers.Data;

namespace UsrLoginDefault
{
    /// <summary>
    /// COM component UsrLoginDefault.Engine: the organizations and profiles a user logs in with
    /// (009 InstanceInfoBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("UsrLoginDefault.Engine")]
    public class Engine
    {
        /// <summary>
        /// The organizations, units and profiles the user holds (OrgId, UoId, ProfId), the default first.
        /// </summary>
        public DataTable OrgProfGetAllByUsrId(string pszUsrId)
        {
            return DataHelper.SPExecuteDataSet(EService.SSO_SECURITY, "USR_LD_OrgProfGetAllByUsrId", pszUsrId).Tables[0];
        }
    }
}
