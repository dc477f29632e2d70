/*
 * Declares one boolean query keyed by profile, group and item ids.
 */
namespace BusinessLogic.Common.Interfaces
{
    public interface IProfRigthInterfaceNET
    {
        bool ProfileGetRight(string pszPrfId, string pszGroupId, string pszItemId);
    }
}
