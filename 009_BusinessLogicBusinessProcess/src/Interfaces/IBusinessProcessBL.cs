/*
 * Contract for business-process lookups keyed by process id and version. The description lookup
 * also takes a language id; attributes come back as a list.
 */
using System.Collections.Generic;
using BusinessEntities.BusinessProcess.Inbox;

namespace BusinessLogic.BusinessProcess.Interfaces
{
    public interface IBusinessProcessBL
    {
        #region Public Methods

        string GetDescription(int pPngId, int pVersion, string pLanguageId, string pszConnectionString);
        List<BusinessProcessAttributeBE> GetAttributes(int pPngId, int pVersion, string pszConnectionString);

        #endregion Public Methods
    }
}
