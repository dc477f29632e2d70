/*
 * Contract for reading an instance's attributes by instance id. It covers the data-river set, with
 * or without extended values, single values, raw extended values as bytes, and the full attribute
 * list.
 */
using System.Collections.Generic;
using BusinessEntities.BusinessProcess.Inbox;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IInstAttributeBL
    {
        #region Public Methods

        DataRiverAttributesBE GetDataRiverByInsIdEx(int pPngId, int pVersionId, long pInsId,
                                                                bool pGetExtendedValues,
                                                                List<BusinessProcessAttributeBE> pBPAttrs,
                                                                List<InboxAttributeBE> polstInboxAttribute, string pszConnectionString);
        /// <summary>
        /// Unlike the other two members, GetValueByInsId and GetExtendedValueByInsId take no
        /// connection string.
        /// </summary>
        string GetValueByInsId(long pInsId, string pAttrId, List<InboxAttributeBE> polstInboxAttribute);
        byte[] GetExtendedValueByInsId(long pInsId, string pAttrId);
        List<InboxAttributeBE> InstanceGetAttributes(long pInsId, string pszConnectionString);
        #endregion Public Methods
    }
}
