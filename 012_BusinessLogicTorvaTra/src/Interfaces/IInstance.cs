/*
 * Contract for the business layer's instance operations: ending an activity with its attributes
 * and message priority, deleting, duplicating, locking or unlocking, changing state, building an
 * origin value, and reading a delimited series filtered by attributes.
 */
using System.Collections.Generic;
using System.Messaging;
using BusinessEntities.TorvaTra;
using BusinessEntities.TorvaTra.Instance;
using BusinessEntities.BusinessProcess.Function;
using AttributeBE = BusinessEntities.TorvaTra.Instance.AttributeBE;

namespace BusinessLogic.TorvaTra.Interfaces
{
    public interface IInstance
    {
        /// <summary>
        /// Held on the implementing object rather than passed with each call.
        /// </summary>
        string LanguageId { get; set; }                                      
        string ActivityEnd(long plTrxId, long plTrxIdExt, List<AttributeBE> poAttributes, long plPngId, long plSubProId, long plActId, long plInsId, string pszInsOrigin,  long plPngInsId, string pszUsrId, MessagePriority pePriority, bool pbAttachmentsDocuments, PackageBE pPackageBE);
        bool InstanceDelOne(long pInsId);
        /// <summary>
        /// Takes int identifiers where the other members take long, so callers holding long ids
        /// must narrow them.
        /// </summary>
        int InstanceLockUnLock(int pPngId, int pVersionId, int pSubProId, int pActId, int pInsId, bool pISPALock, string pISPAUsrIdLock, string pOrgId, string pUoID, string pProfId);
        string InstanceSeriesGetDelimiter (List<InstanceFilter> pAttributesFilter, string pDelimiter, long pPngId, long pVersionId);
        void InstanceStateChange(long pInsId, long pInsState, string pOrgId, string pUoId, string pPrfId, string pUsrId);
        int InstanceDuplicate(long pInsId);
        string InsOriginMake(int pPngInsId);
    }
}
