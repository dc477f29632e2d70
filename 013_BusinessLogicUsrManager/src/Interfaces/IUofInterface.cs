/*
 * Contract that returns Uo data as DataSets, either every record or only those for one
 * organization id.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using System.Data;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IUofInterface
    {
        DataSet UoGetAll();

        DataSet UoGetAllByOrg(string pOrgId);
    }
}
