/*
 * Contract with a single member that returns organization data as a DataSet.
 */
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
using System.Data;

namespace BusinessLogic.UsrManager.Interfaces
{
    public interface IOrgInterface
    {
        DataSet OrgGetAll();
    }
}
