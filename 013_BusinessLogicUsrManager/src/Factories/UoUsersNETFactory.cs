/*
 * Combines a new UoUsersNET adapter with a freshly built ProfRightsBL and the language id into a
 * UoUsersBL; nothing is shared between calls.
 */
using BusinessLogic.UsrManager;
using Jalrevik.ProfUsers;

namespace BusinessLogic.UsrManager.Factories
{
    public static class UoUsersNETFactory
    {
        public static UoUsersBL CreateUoUsers(string pszLanguageId)
        {
            UoUsersNET _UoUsersNET = new UoUsersNET();
           
            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new UoUsersBL(pszLanguageId, _UoUsersNET, _ProfRightsBL);
        }
    }
}
