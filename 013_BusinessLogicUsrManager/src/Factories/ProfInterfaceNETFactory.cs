/*
 * Builds a ProfInterfaceBL from a new ProfInterfaceNET adapter, a freshly created ProfRightsBL and
 * the given language id; nothing is cached between calls.
 */
using BusinessLogic.UsrManager;
using Jalrevik.ProfUsers;

namespace BusinessLogic.UsrManager.Factories
{
    public static class ProfInterfaceNETFactory
    {
        public static ProfInterfaceBL CreateProfInterface(string pszLanguageId)
        {
            ProfInterfaceNET _ProfInterfaceNET = new ProfInterfaceNET();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new ProfInterfaceBL(pszLanguageId, _ProfInterfaceNET, _ProfRightsBL);
        }
    }
}
