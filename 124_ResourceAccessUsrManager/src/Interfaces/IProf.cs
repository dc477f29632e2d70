/*
 * Declares a lookup that returns a DataSet for an organization id and Uo id pair.
 */
using System.Data;

namespace ResourceAccess.UsrManager.Interfaces
{
    public interface IProf
    {
        DataSet GetProfByOrgIdUoId(string pOrgId, string pUoId);
    }
}
