/*
 * Contract with one boolean access check keyed by profile, group and item ids.
 */
namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IProfRights
    {
        bool USR_RGT_RgtGetAccessByPrf(string pPrfId, string pGroupId, string pItemId);
    }
}
