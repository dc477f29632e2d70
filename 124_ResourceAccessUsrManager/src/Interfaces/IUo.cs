/*
 * Declares reads of Uo rows by organization, writes that add or update a user's link with an
 * active flag, and an assignment check.
 */
using System;
using System.Data;

namespace ResourceAccess.UsrManager.Interfaces
{
    public interface IUo
    {
        DataSet GetUoByOrgId(string pOrgId);

        void UsrAddByUo(string pOrgId, string pUoId, string pUsrId, Boolean pActivo);
        void UsrUpdateByUo(string pOrgId, string pUoId, string pUsrId, Boolean pActivo);

        DataSet ValidateUsersIsAssignedToOrgUo(string pOrgId, string pUoId, string pUsrId);
    }
}
