/*
 * Declares the late-bound (IDispatch) COM contract through which callers end activities, read and
 * write attribute values, fetch or delete packages and instances, lock instances, build filters
 * and handle documents. Most members exchange plain strings and numeric ids, so scripting clients
 * can call them.
 */
using System.Xml;
using System.Runtime.InteropServices;

namespace DaltaLio
{
    /// <summary>
    /// Interfaz COM con las operaciones de alto nivel sobre la instancia del proceso
    /// y sobre los documentos asociados.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IEngine
    {
        [ComVisible(true)]
        string ActivityEnd(long plTrxId, string pszSetAttributes, long plTrxIdExt, long plPngId, long plSubProId, long plActId, long plInsId, long plPngInsId, long plPngInsIdEx, string pszUsrId, string pszInsOrigin, string pszCnnString, long plPriority, bool pbAttachmentsDocuments);

        [ComVisible(true)]
        string AttributeGetValue(long plTrxId, string pszAtrId, string pszDefaultValue, string pszNodePkg, string pszCnnString);

        [ComVisible(true)]
        string AttributeGetContentType(long plTrxId, string pszAtrId, string pszDefaultContentType, string pszNodePkg, string pszCnnString);

        [ComVisible(true)]
        string AttributeGetValueExtended(long plTrxId, string pszAtrId, string pszDefaultValue, int piExtValDataType, string pszPkgNode, string pszCnnString);

        /// <summary>
        /// Takes the extended value as an untyped object, while AttributeSetValueEx takes it as a
        /// string and AttributeSetValueByAttributes takes none.
        /// </summary>
        [ComVisible(true)]
        string AttributeSetValue(string pszAtrId, string pszAtrValue, string pszSetAttributes, object poExtendedValue, string pszContentType);

        [ComVisible(true)]
        string AttributeSetValueByAttributes(string pszAtrId, string pszAtrValue, string pszSetAttributes);

        [ComVisible(true)]
        string AttributeSetValueEx(string pszAtrId, string pszAtrValue, string pszSetAttributes, string pszExtendedValue, string pszContentType);

        /// <summary>
        /// The ByTrxId variants take only the transaction id; PackageDelOne and PackageGetOne also
        /// take an explicit connection string.
        /// </summary>
        [ComVisible(true)]
        void PackageDelOneByTrxId(long plTrxId);

        [ComVisible(true)]
        void PackageDelOne(long plTrxId, string pszConnectionString);

        [ComVisible(true)]
        string PackageGetOneByTrxId(long plTrxId);

        [ComVisible(true)]
        string PackageGetOne(long plTrxId, string pszConnectionString);

        /// <summary>
        /// Returns the package as an XmlNode, whereas PackageGetOne returns it as a string.
        /// </summary>
        [ComVisible(true)]
        XmlNode PackageGetOneNode(long plTrxId, string pszConnectionString);

        [ComVisible(true)]
        void InstanceDelOne(long plInsId, string pstrCnnString);

        /// <summary>
        /// The ids here are typed int, while the rest of the interface uses long, so callers must
        /// pass values that fit in 32 bits.
        /// </summary>
        [ComVisible(true)]
        [System.EnterpriseServices.Description("Cambia el estado de bloqueo de una instancia segun el valor recibido por parámetro.")]
        int InstanceLockUnLock(long plTrxId, bool pbLockState, string pszUsrLock, string pszOrgId, string pszUoId, string pszPrfId, int plPngId, int plVersionId, int plSubProId, int plActId, int plInsId, string pszLockAddtionalData, string pszCnnString);

        [ComVisible(true)]
        string InstanceFilterSet(string pszAtrId, string pszAtrValue, string pszEvalCondition, string pszFilterMake);

        [ComVisible(true)]
        object InstanceSeriesGetDelimiter(string pszFilterAttributes, string pszDelimiter, string pszCnnString);

        /// <summary>
        /// Content is an untyped object and pbOverwrite a plain bool here, while
        /// TorvaTraServiceHelper.UploadDocument takes byte[] and bool?.
        /// </summary>
        [ComVisible(true)]
        bool UploadDocument(long plTrxId, string pszTargetUrl, string pszDocumentName, object poDocument, bool pbOverwrite);

        /// <summary>
        /// TorvaTraServiceHelper.DownloadDocument returns a two-element array: the document name
        /// first, then its content.
        /// </summary>
        [ComVisible(true)]
        object[] DownloadDocument(long plTrxId, string pszDocumentGuid);

        [ComVisible(true)]
        bool DeleteDocument(long plTrxId, string pszDocumentGuid);

        /// <summary>
        /// The helper methods of the same names return XML text, with names, titles and urls
        /// wrapped in CDATA sections.
        /// </summary>
        [ComVisible(true)]
        string GetSites();

        [ComVisible(true)]
        string GetDocument(long plTrxId, string pszDocumentGuid);

        [ComVisible(true)]
        string GetDocuments(long plTrxId);

        [ComVisible(true)]
        string SearchDocuments(long plTrxId, string pszQuery);
    }
}
