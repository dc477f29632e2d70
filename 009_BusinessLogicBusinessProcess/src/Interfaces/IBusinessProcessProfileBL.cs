/*
 * Contract for reading one ProfileBE by organisation, unit and profile ids plus process id and
 * version.
 */
using BusinessEntities.BusinessProcess.Inbox;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IBusinessProcessProfileBL
    {
        #region Public Methods

        ProfileBE ProfileGetOne(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersion);

        #endregion Public Methods
    }
}
