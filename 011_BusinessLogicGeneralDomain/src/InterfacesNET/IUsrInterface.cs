/*
 * Contract OrgUoProfBL uses to reach user data: a user's organization, unit and profile tree,
 * their login default, and whether they exist.
 */
namespace BusinessLogic.GeneralDomain.InterfacesNET
{
    using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
    using Jalrevik.UsrInterface;
    using BusinessEntities.GeneralDomain.OrgUoProf;

    public interface IUsrInterface
    {
        OrgUoProfBE UsrGetAllOrgUoProf(string pUsrId, int? piPngId = null, int? piVersionId = null);

        OrgUoProfBE UsrGetLoginDefault(string pszUserId);

        bool CheckUserExists(string pszUserId);
    }
}
