/*
 * Contract for fetching one ActivityBE by process id, version and activity id, with the connection
 * string passed on each call.
 */
using BusinessEntities.BusinessProcess.ActivityInfo;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IActivityBL
    {
        #region Public Methods

        ActivityBE ActivityGetOne(int pPngId, int pVersion, int pActId, string pszConnectionString);

        #endregion Public Methods
    }
}
