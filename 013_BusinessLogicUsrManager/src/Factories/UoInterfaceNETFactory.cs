/*
 * Builds a UoInterfaceBL from a new UoInterfaceNET adapter, a ProfRightsBL from
 * ProfRigthsNETFactory and the language id, creating new instances per call.
 */
using BusinessLogic.UsrManager;
using Jalrevik.UsrInterface;

namespace BusinessLogic.UsrManager.Factories
{
    public static class UoInterfaceNETFactory
    {

        public static UoInterfaceBL CreateUoInterface(string pszLanguageId)
        {
            UoInterfaceNET _UoInterfaceNET = new UoInterfaceNET();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new UoInterfaceBL(pszLanguageId, _UoInterfaceNET, _ProfRightsBL);
        }
    }
}
