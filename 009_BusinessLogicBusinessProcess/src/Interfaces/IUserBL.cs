/*
 * Contract for reading UserPropertiesBE for one user id with a per-call connection string.
 */
using BusinessEntities.BusinessProcess.Inbox;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IUserBL
    {
        #region Public Methods

        UserPropertiesBE GetUsrProperties(string pUserId, string pszConnectionString);

        #endregion Public Methods
    }
}
