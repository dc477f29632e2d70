/*
 * Two factories build ProfileBL. ProfRigthsNETFactory passes a null language id, while
 * ProfileFactory passes the caller's.
 */
namespace BusinessLogic.Common.Factories
{
    public static class ProfileFactory
    {
        public static ProfileBL Create(string pszLanguageId)
        {
            return new ProfileBL(pszLanguageId);
        }
    }

    public static class ProfRigthsNETFactory
    {
        public static ProfileBL Create()
        {
            return new ProfileBL(null);
        }
    }
}
