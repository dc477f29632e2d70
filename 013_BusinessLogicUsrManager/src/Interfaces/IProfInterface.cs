/*
 * Contract that returns profile data as a DataSet, filtered by an OrgId and UoId pair.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using System.Data;
using Common = JALREVIK.BPMSuite.Common.Entities;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IProfInterface
    {
        DataSet ProfGetAllByOrgUo(string pOrgId, string pUoId);
    }
}
