/*
 * Contract for user records: add a Users object with or without Verticals, delete by id, update
 * and get back a Users, read users as DataTables or as one Users with a boolean state, list Org,
 * Uo and profile rows for a user, and set the default login Org, Uo and profile.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using System.Data;
using Common = JALREVIK.BPMSuite.Common.Entities;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IUsrInterface
    {
        void UsrAdd(Users pUser);

        void UsrAdd(Users pUser, Verticals pVerticals);

        void UsrDelete(string pUsrId);

        Users UsrUpdateProperties(Users pUser);

        DataTable UsrGetAll();

        DataTable UsrGetAllByUser(string pUsrId);

        DataSet UsrGetAllOrgUoProfByUser(string pUsrId);

        Users UsrGetOneUser(string pUsrId);

        bool UsrGetOneUserState(string pUsrId);

        void UsrSetLoginDefault(string pOrgId, string pUoId, string pProfId, string pUsrId) ;
    }
}
