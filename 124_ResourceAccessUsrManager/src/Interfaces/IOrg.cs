/*
 * Declares the lookup that returns a user's organizations as a DataSet.
 */
using System.Data;

namespace ResourceAccess.UsrManager.Interfaces
{
    public interface IOrg
    {
        DataSet GetOrgByUserId(string pUserId);
    }
}
