/*
 * Contract for a user's link to an Org and Uo pair: add it or update it with an active flag, or
 * query it as a DataSet.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using System.Data;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IUoUsers
    {
        void UserAddToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo);

        void UserUpdateToUo(string pOrgId, string pUoId, string pUsrId, bool pActivo);

        DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId);
    }
}
