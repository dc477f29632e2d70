/*
 * Contract for instance-level lookups by a long instance id: the last position reached, the latest
 * related instance id, and a built process description.
 */
using BusinessEntities.BusinessProcess.Inbox;
using System.Collections.Generic;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IInboxInstanceBL
    {
        #region Public Methods

        /// <summary>
        /// The four ids come back through out parameters, so the caller must supply variables for
        /// all of them even when it needs only one.
        /// </summary>
        void InstanceLastPositionGetByTrace(long pInsId, out int pPngId, out int pVersionId, out int pSubProId,
                                               out int pActId, string pszConnectionString);

        long InstanceGetLastInsId(long pInsId, string pszConnectionString);

        /// <summary>
        /// The attribute service is passed in by the caller rather than held by the implementation.
        /// </summary>
        string InstanceProcessDescription(int pPngId, int pVersionId, long pInsId, string pDescription,
            List<BusinessProcessAttributeBE> pBPAttrs, IInstAttributeBL poAttributeBL,
            List<InboxAttributeBE> polstInboxAttribute, string pszConnectionString);

        #endregion Public Methods
    }
}
