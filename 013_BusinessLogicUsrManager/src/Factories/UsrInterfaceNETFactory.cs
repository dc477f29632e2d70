/*
 * Builds a UsrInterfaceBL: a new UsrInterfaceNET gets a new Jalrevik.UsrInterface.Engine as
 * UsrInterface, then is passed with a fresh ProfRightsBL and the language id.
 */
using BusinessLogic.UsrManager;
using Jalrevik.UsrInterface;
using Jalrevik.ProfRights;

namespace BusinessLogic.UsrManager.Factories
{
    public static class UsrInterfaceNETFactory
    {
        public static UsrInterfaceBL CreateUsrInterface(string pszLanguageId)
        {
            UsrInterfaceNET _UsrInterfaceNET = new UsrInterfaceNET();

            _UsrInterfaceNET.UsrInterface = new Jalrevik.UsrInterface.Engine();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new UsrInterfaceBL(pszLanguageId, _UsrInterfaceNET, _ProfRightsBL);
        }
    }
}
