/*
 * Builds an OrgInterfaceBL from a new OrgInterfaceNET adapter, a ProfRightsBL from
 * ProfRigthsNETFactory and the language id; each call creates fresh instances.
 */
using BusinessLogic.UsrManager;
using Jalrevik.UsrInterface;

namespace BusinessLogic.UsrManager.Factories
{
    public static class OrgInterfaceNETFactory
    {
        #region Methods
        public static OrgInterfaceBL CreateOrgInterface(string pszLanguageId)
        {
            OrgInterfaceNET _OrgInterfaceNET = new OrgInterfaceNET();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new OrgInterfaceBL(pszLanguageId, _OrgInterfaceNET, _ProfRightsBL);
        }

        #endregion
    }
}
