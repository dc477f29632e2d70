/*
 * Declares the engine contract: ending activities, reading and writing attributes, handling
 * packages and instances, registry lookups, and document storage operations. Many members are
 * overloads whose shorter forms take fewer of the same arguments. Several longer forms add a
 * package node or connection string.
 */
using System;
using System.Xml;
using System.EnterpriseServices;

namespace TelleTix {
    /// <summary>
    /// Numeric codes for the type of an extended attribute value; the int overloads of
    /// AttributeGetValueExtended take these same numbers, for example 4 for Double.
    /// </summary>
    public enum EDataType {
        Binary = 0,
        String = 1,
        Long = 2,
        Int = 3,
        Double = 4,
        DateTime = 5,
        Boolean = 6
  }

    public interface IEngine {
        /// <summary>
        /// Seven ActivityEnd overloads run from this full form down to the transaction id alone,
        /// all returning a string. The full form takes ids, user, origin, connection string and
        /// priority. pbAttachmentsDocuments appears in three of the overloads.
        /// </summary>
        string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt, long plPngId, long plSubProId, long plActId, long plInsId, long plPngInsId, long plPngInsIdEx, string	pszUsrId, string pszInsOrigin, string pszCnnString, long plPriority, bool pbAttachmentsDocuments);
        string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt, long plPngId, long plSubProId, long plActId, long plInsId, long plPngInsId, long plPngInsIdEx, string	pszUsrId,	string pszInsOrigin, string pszCnnString, long plPriority);
        string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt);
        string ActivityEnd(long plTrxId, string pszSetAttributes, bool pbAttachmentsDocuments);
        string ActivityEnd(long plTrxId, string pszSetAttributes);
        string ActivityEnd(long plTrxId, bool pbAttachmentsDocuments);
        string ActivityEnd(long plTrxId);

        string AttributeGetValue(long plTrxId, string pszAtrId);
        string AttributeGetValue(long plTrxId, string pszAtrId, string pszDefaultValue);
        string AttributeGetValue(long plTrxId, string pszAtrId, string pszDefaultValue, string pszNodePkg, string pszCnnString);
        string AttributeGetContentType(long plTrxId, string pszAtrId, string pszDefaultContentType, string pszNodePkg, string pszCnnString);

        /// <summary>
        /// Overloads come in pairs taking the type as a raw int or as EDataType, each with or
        /// without node and connection string, and every form returns object.
        /// </summary>
        object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, int piExtValDataType); // Uso obligatorio de EDataType
        object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, EDataType peExtValDataType);
        object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, int piExtValDataType, string pszPkgNode, string pszCnnString); // Uso obligatorio de EDataType
        object AttributeGetValueExtended(long plTrxId, string pszAtrId, object poDefaultValue, EDataType peExtValDataType, string pszPkgNode, string pszCnnString);

        /// <summary>
        /// Takes the attribute set as a string and returns a string. Later overloads add an
        /// extended value as object and then a content type, while AttributeSetValueEx takes the
        /// extended value as a string.
        /// </summary>
        string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes);
        string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue);
        string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue, string pszContentType);
        string AttributeSetValueEx(string pszAtrId, string pszAtrValue, string pszSetAttributes, string pszExtendedValue, string pszContentType);

        /// <summary>
        /// Package and instance deletes and package reads each have a form with and without a
        /// connection string. PackageGetOneNode returns the package as an XmlNode instead of a
        /// string.
        /// </summary>
        void PackageDelOne(long plTrxId); 
        void PackageDelOne(long plTrxId, string pszConnectionString); 
        string PackageGetOne(long plTrxId);
        string PackageGetOne(long plTrxId, string pszConnectionString);
        XmlNode PackageGetOneNode(long plTrxId, string pszConnectionString);
        
        void InstanceDelOne(long plInsId, string pstrCnnString); 
        void InstanceDelOne(long plInsId); 
        int InstanceGetOne(string pszBisGUID);
        bool InstanceGetOneState(string pszBisGUID);
        
        /// <summary>
        /// The long form carries lock user, organization, unit, profile, process, version, activity
        /// and instance ids plus extra lock data. The short form takes only the transaction id and
        /// the lock state.
        /// </summary>
        [Description("Cambia el estado de bloqueo de una instancia segun el valor recibido por parámetro.")]
        int InstanceLockUnLock(long plTrxId, bool pbLockState, string pszUsrLock, string pszOrgId, string pszUoId, string pszPrfId, int plPngId, int plVersionId, int plSubProId, int plActId, int plInsId, string pszLockAddtionalData, string pszCnnString);
        int InstanceLockUnLock(long plTrxId, bool pbLockState);
        string InstanceFilterSet(string pszAtrId, string pszAtrValue, string pszEvalCondition, string pszFilterMake);
        long RegistryTrxIdGet();
        string RegistrySoapUrlGet();

        /// <summary>
        /// The signatures of GetSites, GetDocument, GetDocuments and SearchDocuments match the
        /// public methods of TorvaTraServiceHelper, and each also has an XmlNode counterpart.
        /// </summary>
        bool UploadDocument(long plTrxId, string pszTargetUrl, string pszDocumentName, byte[] poDocument, Nullable<bool> pbOverwrite);
        TelleTix.DocumentEntities.Document DownloadDocument(long plTrxId, string pszDocumentGuid);
        bool DeleteDocument(long plTrxId, string pszDocumentGuid);
        string GetSites();
        XmlNode GetSitesXmlNode();
        string GetDocument(long plTrxId, string pszDocumentGuid);
        XmlNode GetDocumentXmlNode(long plTrxId, string pszDocumentGuid);
        string GetDocuments(long plTrxId);
        XmlNode GetDocumentsXmlNode(long plTrxId);
        string SearchDocuments(long plTrxId, string pszQuery);
        XmlNode SearchDocumentsXmlNode(long plTrxId, string pszQuery);
    }
}
