/*
 * Builds a ProfUsersBL: a new ProfUsersNET receives a new Jalrevik.ProfUsers.Engine as ProfUsers,
 * then joins a fresh ProfRightsBL and the language id.
 */
using BusinessLogic.UsrManager;

namespace BusinessLogic.UsrManager.Factories
{
    public static class ProfUsersNETFactory
    {
        public static ProfUsersBL CreateProfUsers(string pszLanguageId)
        {
            ProfUsersNET _ProfUsersNET = new ProfUsersNET();

            _ProfUsersNET.ProfUsers = new Jalrevik.ProfUsers.Engine();

            ProfRightsBL _ProfRightsBL = ProfRigthsNETFactory.CreateProfRights();

            return new ProfUsersBL(pszLanguageId, _ProfUsersNET, _ProfRightsBL);
        }
    }
}
