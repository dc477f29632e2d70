using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Transactions;

using ResourceAccess.TorvaTra;
using BusinessLogic.Common;
using BusinessLogic.Common.Factories;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.TorvaTra.Exceptions;
using BusinessEntities.BusinessProcess.Function;
using BusinessEntities.TorvaTra;
using JALREVIK.BPMSuite.Utils.Reflection;
using System.Xml;

namespace BusinessLogic.TorvaTra
{
    public partial class DocumentBL : BaseBL
    {
        /// <summary>
        /// Enumeración con los tipos de accion disponibles relativo a la actividad en SharePoint.
        /// </summary>
        private enum Action
        {
            /// <summary>
            /// The member names, not their numbers, are stored as the event type through ToString()
            /// in PCS_GD_DocumentsAdd. Renaming Upload or Delete changes what is written to the
            /// table.
            /// </summary>
            Upload = 0,
            Download = 1,
            Delete = 2
        }

        #region Constants

        /// <summary>
        /// Grupo al que pertenece el recurso relativo a la actividad de Subir documento.
        /// </summary>
        private const string GROUP_ID = "GDOC";

        /// <summary>
        /// Recurso para Subir documento.
        /// </summary>
        private const string UPDATE_DOC_ITEM_ID = "Upload";

        /// <summary>
        /// Recurso para Descargar documento.
        /// </summary>
        private const string DOWNLOAD_DOC_ITEM_ID = "Download";

        /// <summary>
        /// Recurso para Eliminar documento.
        /// </summary>
        private const string DELETE_DOC_ITEM_ID = "Delete";

        #endregion Constants

        #region Upload

        /// <summary>
        /// Sube un archivo al repositorio SharePoint y genera los eventos Add en la tabla PCS_GD_BprInstDocuments y en la tabla PCS_GD_Documents.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="poDocumentBE">Datos asociados al documento a agregar.</param>
        /// <param name="pbOverwriteDocument">Indica si el documento debe sobreescribirse en caso de existir.</param>
        /// <returns>true/false</returns>
        public bool UploadDocument(PackageBE poPkgBE, DocumentBE poDocumentBE, bool? pbOverwriteDocument)
        {
            // Parameters are checked before the permission lookup. Malformed input fails with
            // InvalidParameterException whatever rights the profile has.
            ValidacionParametrosUpload(poDocumentBE);

            // The right is looked up by profile, group GDOC and item Upload. These strings must
            // match the rights configuration, or every upload is denied.
            if (!ProfRigthsNETFactory.Create().ProfileGetRight(poPkgBE.PrfId, GROUP_ID, UPDATE_DOC_ITEM_ID))
                throw new PermissionDeniedException("PermissionDenied_UploadDocument");

            try
            {
                // The file reaches the repository before any database row exists and outside the
                // transaction. The repository assigns the id that both inserted rows then
                // reference.
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                poDocumentBE.Id = oJalrevikSharepointDAC.UploadDocument(poPkgBE.LanguageId, poDocumentBE, pbOverwriteDocument);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                // The resource-access exception is rethrown as the business-layer exception of the
                // same name, so callers of this layer handle only that type.
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }

            // Without an id, no rows are written and false is returned.
            if (string.IsNullOrEmpty(poDocumentBE.Id))
            {
                return false;
            }
             
            // Both inserts commit together or not at all. Returning true inside the using block
            // still commits, because Complete runs before the scope is disposed.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    DocumentDAC.PCS_GD_BprInstDocumentsAdd(poDocumentBE, poPkgBE);
                    DocumentDAC.PCS_GD_DocumentsAdd(poDocumentBE, poPkgBE, Action.Upload.ToString());

                    scope.Complete();
                    return true;
                }
                catch (Exception)
                {
                    // On a database failure the uploaded file is deleted, so the repository does
                    // not keep a document that has no rows. The scope is left incomplete, which
                    // rolls back any insert already made, and the original exception is rethrown.
                    DeleteDocumentFromRepository(poPkgBE.LanguageId, poDocumentBE);

                    throw;
                }
            }
        }

        /// <summary>
        /// Sube un archivo al repositorio SharePoint y genera los eventos Add en la tabla
        /// PCS_GD_BprInstDocuments y en la tabla PCS_GD_Documents.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">.Nombre del sitio, subsitio o carpeta donde se guardara el documento.</param>
        /// <param name="pszFullName">Nombre del documento.</param>
        /// <param name="poContent">Arreglo binario del archivo a subir.</param>
        /// <param name="pszTitle">Titulo del documento.</param>
        /// <returns>True si se guardo el documento.</returns>
        public bool UploadDocument(PackageBE poPkgBE, string pszSiteUrl, string pszFullName, string pszTitle, byte[] poContent, bool? pbOverwriteDocument)
        {
            string oszUrl;
            DocumentBE oDocumentBE = new DocumentBE();

            // The base URL is read from service configuration on every call. An empty value throws
            // ServiceManagerNotConfiguredException before anything is uploaded.
            oszUrl = this.ObtenerRepositoryURL();

            oDocumentBE.Contenido = poContent;
            oDocumentBE.Nombre = pszFullName;
            oDocumentBE.Titulo = pszTitle;
            if (!oszUrl.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
                oDocumentBE.Path = oszUrl + "/" + pszSiteUrl;
            else
                oDocumentBE.Path = oszUrl + pszSiteUrl;

            return UploadDocument(poPkgBE, oDocumentBE, pbOverwriteDocument);
        }

        /// <summary>
        /// Valida las propiedades asociados al documento a agregar.
        /// </summary>
        /// <param name="poDocumentBE">Datos asociados al documento a agregar.</param>
        private void ValidacionParametrosUpload(DocumentBE poDocumentBE)
        {
            if (string.IsNullOrEmpty(poDocumentBE.Nombre))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "Nombre"));
            }
            if (string.IsNullOrEmpty(poDocumentBE.Path))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "Url"));
            }
            // Zero-length content is rejected along with null, so empty files cannot be uploaded.
            if (poDocumentBE.Contenido == null || poDocumentBE.Contenido.GetLength(0) == 0)
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "Contenido"));
            }
        }

        #endregion Upload

        #region Download

        /// <summary>
        /// Obtiene un documento del repositorio SharePoint.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszIdDocument">Identificador del documento.</param>
        /// <returns>Datos asociados al documento.</returns>
        public DocumentBE DownloadDocument(PackageBE poPkgBE, string pszIdDocument)
        {
            ValidacionParametros(pszIdDocument);

            if (!ProfRigthsNETFactory.Create().ProfileGetRight(poPkgBE.PrfId, GROUP_ID, DOWNLOAD_DOC_ITEM_ID))
                throw new PermissionDeniedException("PermissionDenied_DownloadDocument");

            // The database row supplies the repository path. A document unknown for this version
            // raises DocumentNotExists before the repository is contacted.
            DocumentBE oDocument = GetDocumentFromDatabase(pszIdDocument, poPkgBE.VersionId);

            if (oDocument == null)
                throw new DocumentNotExistsException("DocumentNotExists");

            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                // The object read from the database is replaced entirely by the repository result.
                oDocument = oJalrevikSharepointDAC.DownloadDocument(poPkgBE.LanguageId, pszIdDocument, oDocument.Path);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }

            return oDocument;
        }
        #endregion Download

        #region Delete

        /// <summary>
        /// Elimina un documento del repositorio SharePoint y genera el evento Delete en la tabla PCS_GD_Documents.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszIdDocument">Identificador del documento.</param>
        /// <returns>Datos asociados al documento.</returns>
        public bool DeleteDocument(PackageBE poPkgBE, string pszIdDocument)
        {
            ValidacionParametros(pszIdDocument);

            if (!ProfRigthsNETFactory.Create().ProfileGetRight(poPkgBE.PrfId, GROUP_ID, DELETE_DOC_ITEM_ID))
                throw new PermissionDeniedException("PermissionDenied_DeleteDocument");

            DocumentBE oDocument = GetDocumentFromDatabase(pszIdDocument, poPkgBE.VersionId);

            if (oDocument == null)
                throw new DocumentNotExistsException("DocumentNotExists");

            bool bSuccess;
            // The row removal and the Delete event are written inside the scope first. They commit
            // only if the repository deletion returns true. A false result or any exception leaves
            // the scope incomplete and rolls both back.
            using (TransactionScope scope = new TransactionScope())
            {
                DocumentDAC.PCS_GD_BprInstDocumentsDel(oDocument);
                DocumentDAC.PCS_GD_DocumentsAdd(oDocument, poPkgBE, Action.Delete.ToString());

                try
                {
                    bSuccess = DeleteDocumentFromRepository(poPkgBE.LanguageId, oDocument);
                }
                catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
                {
                    throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
                }

                if (bSuccess)
                {
                    // The repository deletion is not part of the transaction, so it runs as the
                    // last step before committing.
                    scope.Complete();
                }
            }
            return bSuccess;
        }
        #endregion Delete

        /// <summary>
        /// Obtiene documentos de  la base de datos.
        /// </summary>
        /// <param name="pszIdDocument">de identificación del documento.</param>
        /// <returns>Documento.</returns>
        private static DocumentBE GetDocumentFromDatabase(string pszIdDocument, long plVersionId)
        {
            DocumentBE oDocumentBE;

            using (IDataReader idr = DocumentDAC.PCS_GD_DocumentsGetOne(pszIdDocument, plVersionId))
            {
                int oUrlIndex = idr.GetOrdinal("DocumentUrl");
                int oNombreIndex = idr.GetOrdinal("DocumentName");
                int oDocGuidIndex = idr.GetOrdinal("DocumentGuid");

                oDocumentBE = null;
                // If the query returns several rows, the last one wins. With no rows the method
                // returns null.
                while (idr.Read())
                {
                    oDocumentBE = new DocumentBE();
                    oDocumentBE.Id = idr.GetValue(oDocGuidIndex).ToString();
                    oDocumentBE.Nombre = idr.GetValue(oNombreIndex).ToString();
                    oDocumentBE.Path = idr.GetValue(oUrlIndex).ToString();
                }
            }
            return oDocumentBE;
        }

        /// <summary>
        /// Elimina un documento del repositorio SharePoint.
        /// </summary>
        /// <param name="pszLanguage">Lenguaje del servicio.</param>
        /// <param name="poDocument">Documento a eliminar.</param>
        /// <returns>true/false</returns>
        private bool DeleteDocumentFromRepository(string pszLanguage, DocumentBE poDocument)
        {
            JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
            return oJalrevikSharepointDAC.DeleteDocument(pszLanguage, poDocument.Id, poDocument.Path);
        }

        /// <summary>
        /// Obtiene los documentos de la base de datos.
        /// </summary>
        /// <param name="plPngInsId">Id de la instancia del proceso.</param>
        /// <param name="plVersionId">de la versión Jalrevik a utilizar.</param>
        /// <returns>Documuentos.</returns>
        private static List<DocumentBE> ObtenerDocumentosPorPngInsId(long plPngInsId, long plVersionId)
        {
            List<DocumentBE> oDocums;

            DataSet dsDocsOfPng = DocumentDAC.PCS_GD_DocumentsGetByPngInsId(plPngInsId, plVersionId);

            oDocums = new List<DocumentBE>();

            // A null DataSet, or one without tables, yields an empty list rather than null.
            if (dsDocsOfPng != null && dsDocsOfPng.Tables.Count > 0)
            {
                foreach (DataRow dr in dsDocsOfPng.Tables[0].Rows)
                {
                    // Only Id and Path are filled, and Nombre stays unset. These two fields are
                    // what the repository calls need.
                    DocumentBE oDocumentBE = new DocumentBE();
                    oDocumentBE.Id = dr["DocumentGuid"].ToString();
                    oDocumentBE.Path = dr["DocumentUrl"].ToString();

                    oDocums.Add(oDocumentBE);
                }
            }

            return oDocums;
        }

        /// <summary>
        /// Obtiene los documentos de la base de datos.
        /// </summary>
        /// <param name="plPngId">Id del proceso.</param>
        /// <param name="plVersionId">de la versión Jalrevik a utilizar.</param>
        /// <returns>Documuentos.</returns>
        private static List<DocumentBE> ObtenerDocumentosPorPngIdVersionId(long plPngId, long plVersionId)
        {
            List<DocumentBE> oDocums;

            DataSet dsDocsOfPng = DocumentDAC.PCS_GD_DocumentsGetByPngIdVersionId(plPngId, plVersionId);

            oDocums = new List<DocumentBE>();

            // A null DataSet, or one without tables, yields an empty list rather than null.
            if (dsDocsOfPng != null && dsDocsOfPng.Tables.Count > 0)
            {
                foreach (DataRow dr in dsDocsOfPng.Tables[0].Rows)
                {
                    DocumentBE oDocumentBE = new DocumentBE();
                    oDocumentBE.Id = dr["DocumentGuid"].ToString();
                    oDocumentBE.Path = dr["DocumentUrl"].ToString();

                    oDocums.Add(oDocumentBE);
                }
            }

            return oDocums;
        }

        #region GetDocuments

        /// <summary>
        /// Obtiene los BPR que contiene una instancia de proceso, busca los documentos según el Identificador del documento y 
        /// obtiene el documento del repositorio SharePoint.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <returns>Listado de documentos.</returns>
        public List<DocumentBE> GetDocuments(PackageBE poPkgBE)
        {
            // The database supplies the id and path of each document of the instance. The list
            // returned by the repository is what the caller receives.
            List<DocumentBE> oBPRs = ObtenerDocumentosPorPngInsId(poPkgBE.PngInsId, poPkgBE.VersionId);
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                oBPRs = oJalrevikSharepointDAC.GetDocuments(poPkgBE.LanguageId, oBPRs);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
            return oBPRs;
        }

        /// <summary>
        /// Obtiene los BPR que contiene una instancia de proceso, busca los documentos según el Identificador del documento y obtiene el documento del repositorio SharePoint.
        /// </summary>
        /// <param name="pszIdDocument">Identificador del documento.</param>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <returns>Datos del documento.</returns>
        public DocumentBE GetDocument(string pszIdDocument, PackageBE poPkgBE)
        {
            ValidacionParametros(pszIdDocument);

            DocumentBE poDocument;

            try
            {
                poDocument = GetDocumentFromDatabase(pszIdDocument, poPkgBE.VersionId);
            }
            catch
            {
                // Any exception from the lookup, not only a missing row, surfaces as
                // DocumentNotExists.
                throw new DocumentNotExistsException("DocumentNotExists");
            }

            if (poDocument == null)
                throw new DocumentNotExistsException("DocumentNotExists");

            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                poDocument = oJalrevikSharepointDAC.GetDocument(poPkgBE.LanguageId, pszIdDocument, poDocument.Path);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
            return poDocument;
        }
        #endregion GetDocuments

        #region Search

        /// <summary>
        /// Busca en el repositorio SharePoint los documentos relacionados con un proceso.
        /// </summary>
        /// <param name="pszSearchFilter">Filtros de busqueda.</param>
        /// <param name="plPngId">Proceso en el que se realiza la búsqueda.</param>
        /// <returns>Listado de documentos.</returns>
        public List<DocumentBE> SearchDocuments(string pszSearchFilter, long plPngId, string pszLanguageId, long plVersionId)
        {
            List<DocumentBE> oDocsOfPng = ObtenerDocumentosPorPngIdVersionId(plPngId, plVersionId);

            List<DocumentBE> oDocs;
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                // The repository search covers the whole repository. Restricting the results to
                // the process happens in the loop below.
                oDocs = oJalrevikSharepointDAC.SearchDocuments(pszSearchFilter, pszLanguageId);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }

            List<DocumentBE> oDocsFiltered = new List<DocumentBE>();

            // Only search hits whose id belongs to the process and version are kept. The output
            // follows the process list order, and an id listed twice there is added twice. The
            // cost grows with the product of both list sizes.
            foreach (DocumentBE oDocOfPng in oDocsOfPng)
            {
                foreach (DocumentBE oDoc in oDocs)
                {
                    if (oDocOfPng.Id == oDoc.Id)
                    {
                        oDocsFiltered.Add(oDoc);
                    }
                }
            }

            return oDocsFiltered;
        }

        #endregion Search

        /// <summary>
        /// En caso de no existir en un sitio de sharepoint.
        /// Crea una nueva lista del tipo biblioteca de documentos en sharepoint.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">Sitio a donde se añadira la lista.</param>
        /// <param name="pszTitle">Titulo de la lista.</param>
        /// <param name="pszDescription">Descripcion de la lista.</param>
        /// <param name="pszUrl">Directorio de la biblioteca.</param>
        /// <returns>True si se agrego correctamente.</returns>
        public bool AddDocumentLibrary(PackageBE poPkgBE, string pszSiteUrl, string pszTitle,
            string pszDescription, string pszUrl)
        {
            // Like the wrappers that follow, this only forwards to the data access class and
            // translates the configuration exception. It performs no permission check and no
            // database write.
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.AddDocumentLibrary(poPkgBE.LanguageId, pszSiteUrl, pszTitle, pszDescription, pszUrl);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Obtiene los sitios del WebService sharepoint.
        /// </summary>
        /// <param name="wszLanguageId">Lenguaje del WebService</param>
        /// <returns>Regresa lista de sitios.</returns>
        public List<SiteBE> GetSites(string wszLanguageId)
        {
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.GetSites(wszLanguageId);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Crea un directorio con archivos sharepoint.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">Sitio al cual se aldicaran las directorios.</param>
        /// <param name="pszListTitle">Lista de sitios.</param>
        /// <param name="pszPath">Directorios.</param>
        /// <returns>True si se crearon correctamente.</returns>
        public bool AddFolders(PackageBE poPkgBE, string pszSiteUrl, string pszListTitle, string pszPath)
        {
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.AddFolders(poPkgBE.LanguageId, pszSiteUrl, pszListTitle, pszPath);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Mueve un archivo de una ruta o sitio de origen a otro destino.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">Sitio o ruta de origen (en la base de datos).</param>
        /// <param name="pszSourceUrl">Directorio de origen.</param>
        /// <param name="pszTargetUrl">Directorio destino.</param>
        /// <returns>True si se movió correctamente.</returns>
        public bool MoveFile(PackageBE poPkgBE, string pszSiteUrl, string pszSourceUrl, string pszTargetUrl)
        {
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.MoveFile(poPkgBE.LanguageId, pszSiteUrl, pszSourceUrl, pszTargetUrl);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Copia un archivo de una ruta o sitio de origen a otro destino.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">Sitio o ruta de origen (en la base de datos).</param>
        /// <param name="pszSourceUrl">Directorio de origen.</param>
        /// <param name="pszTargetUrl">Directorio destino.</param>
        /// <returns>True si se copió correctamente.</returns>
        public bool CopyFile(PackageBE poPkgBE, string pszSiteUrl, string pszSourceUrl, string pszTargetUrl)
        {
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.CopyFile(poPkgBE.LanguageId, pszSiteUrl, pszSourceUrl, pszTargetUrl);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Obtiene un archvo, dado la ruta del sitio y la ruta destino.
        /// </summary>
        /// <param name="poPkgBE">Paquete de operación de las tareas BPR.</param>
        /// <param name="pszSiteUrl">Sitio/ruta dónde se buscara el archivo.</param>
        /// <param name="pszFileUrl">Ruta del archivo a obtener.</param>
        /// <returns>Archivo indicado.</returns>
        public DocumentBE GetFile(PackageBE poPkgBE, string pszSiteUrl, string pszFileUrl)
        {
            try
            {
                JalrevikSharepointDAC oJalrevikSharepointDAC = new JalrevikSharepointDAC();
                return oJalrevikSharepointDAC.GetFile(poPkgBE.LanguageId, pszSiteUrl, pszFileUrl);
            }
            catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
            {
                throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        /// <summary>
        /// Valida los parámetros.
        /// </summary>
        /// <param name="poDocumentGuid">Identificador del documento.</param>
        private void ValidacionParametros(string poDocumentGuid)
        {
            // Only null or empty ids are rejected. Whitespace-only ids reach the database lookup.
            if (string.IsNullOrEmpty(poDocumentGuid))
            {
                throw new InvalidParameterException(this.GetString("InvalidParameter", "DocumentGuid"));
            }
        }

        /// <summary>
        /// Obtener la URL del Repositorio
        /// </summary>
        /// <returns>Url del Repositorio de documentos.</returns>
        private string ObtenerRepositoryURL()
        {
            Boolean lbError;
            string lszUrl;

            try
            {
                ComApplication app = new ComApplication("JalrevikServiceConfig.Engine");

                // Configuration is read through the COM engine under the key GDC. The URL is the
                // trimmed WebApplicationUrl under the Properties node of the first child.
                XmlNode node = app.InvokeXml("GetServiceConfig", new object[] { "GDC" });
                node = node.FirstChild;

                lbError = false;
                lszUrl = node.SelectSingleNode("Properties/WebApplicationUrl").InnerText.Trim();

                // An empty or whitespace-only URL counts as not configured. If the node is absent,
                // SelectSingleNode returns null and reading InnerText throws
                // NullReferenceException instead.
                if (string.IsNullOrEmpty(lszUrl))
                {
                    lbError = true;
                }

                if (lbError)
                {
                    throw new Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lszUrl;
        }
    }
}
