/*
 * Returns the full organization list as a DataSet by handing the request to a data-access object,
 * with no filtering or translation here.
 */
using System.Data;
using Jalrevik.UsrInterface;
using ResourceAccess.UsrManager;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class OrgInterfaceNET : IOrgInterface
    {
        #region "Variables privadas"
        private OrgDAC oOrgDAC;
        #endregion "Variables privadas"

        #region "OrgGetAll"
        public DataSet OrgGetAll()
        {
            // A new OrgDAC is built on every call and stored in the field, so nothing carries over
            // between calls.
            oOrgDAC = new OrgDAC();
            return oOrgDAC.GetAll();
        }
        #endregion "OrgGetAll"
    }
}
