/*
 * Declares one lookup that returns, as a DataSet, the rows tied to a user id.
 */
using System.Data;

namespace ResourceAccess.UsrManager.Interfaces
{
    public interface IOrgUoProf
    {
        DataSet GetAllByUserId(string pUserId);
    }
}
