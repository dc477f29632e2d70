/*
 * Contract with two members: one takes a profile's assigned and unassigned users and verticals
 * plus a language, the other returns a profile's users.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IProfUsers
    {
        void UsersAddToProfileVertical(string pProfId, UserCollection pUnAssignedUsers, UserCollection pAssignedUsers, UserCollection pAssignedVerticals, UserCollection pUnAssignedVerticals, string pszLanguage);

        UserCollection UsrByProf(string pProfId);
    }
}
