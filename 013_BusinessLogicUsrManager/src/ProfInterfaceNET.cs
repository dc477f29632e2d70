/*
 * Returns the profiles defined for one organization and operational-unit pair as a DataSet,
 * straight from the data-access layer.
 */
using System.Data;
using BusinessLogic.UsrManager.Interfaces;
using Jalrevik.UsrInterface;
using ResourceAccess.UsrManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;

namespace BusinessLogic.UsrManager
{
    public class ProfInterfaceNET : BusinessLogic.UsrManager.Interfaces.IProfInterface 
    {
        #region "Variables privadas"
        private ProfDAC oProfDAC;
        #endregion "Variables privadas"

        public DataSet ProfGetAllByOrgUo(string pOrgId, string pUoId)
        {
            // A new ProfDAC is created per call and kept in the field, so each lookup starts from
            // a fresh data-access object.
            oProfDAC = new ProfDAC();
            return oProfDAC.GetProfByOrgIdUoId(pOrgId, pUoId);
        }
    }
}
