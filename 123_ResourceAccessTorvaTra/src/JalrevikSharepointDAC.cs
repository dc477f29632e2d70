/*
 * Wraps a remote SharePoint document service behind the repository provider interface, turning
 * calls about documents, sites, libraries, folders and files into service requests and mapping the
 * replies back into business entities. The constructor reads the domain, user name, password,
 * repository URL and service address once through a COM configuration engine, and every later call
 * relies on those five fields. Each action follows the same order: build the request, create a
 * client for the configured endpoint, set Windows credentials, open, call, close, then map the
 * response. Failures are either logged and swallowed with a fallback result, or logged (except
 * service faults) and rethrown, depending on the method.
 */
using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;
using JALREVIK.BPMSuite.Utils.LogManager;
using JALREVIK.BPMSuite.Utils.Reflection;
using ResourceAccess.TorvaTra.Exceptions;
using System;
using System.Collections.Generic;
using BusinessEntities.TorvaTra;
using ResourceAccess.TorvaTra.JalrevikSharepointService;
using ResourceAccess.TorvaTra.Interfaces;
using System.ServiceModel;

namespace ResourceAccess.TorvaTra
{
    /// <summary>
    /// Holds no per-call state apart from the configuration fields, and each method creates and
    /// drops its own client.
    /// </summary>
    public class JalrevikSharepointDAC : IJalrevikDocRepositoryProvider
    {
        #region Private Members

        /// <summary>
        /// Windows domain used for the client credential; filled only by the configuration load in
        /// the constructor.
        /// </summary>
        string msz_Domain;

        /// <summary>
        /// Windows user name paired with the domain above for every service call.
        /// </summary>
        string msz_UserName;

        /// <summary>
        /// Password after passing through the COM "Decrypt" call, with trailing null characters
        /// removed.
        /// </summary>
        string msz_Password;

        /// <summary>
        /// Repository root address; used as the web application URL for sites and search, as the
        /// prefix for site-relative URLs, and as the Path of documents returned by GetDocument.
        /// </summary>
        string msz_RepositoryURL;

        /// <summary>
        /// Remote address that overrides the address of the named endpoint when each client is
        /// created.
        /// </summary>
        string msz_JalrevikSPServiceAddress;

        #endregion


        #region CTOR

        /// <summary>
        /// Construction fails with ServiceManagerNotConfiguredException if any setting is missing
        /// or the configuration lookup fails, so a live instance always has all five fields
        /// non-empty.
        /// </summary>
        public JalrevikSharepointDAC()
        {
            ObtenerConfiguraciones();
        }

        #endregion  

        #region API Actions

        /// <summary>
        /// Returns the new document's Guid as a string, or an empty string when anything fails, so
        /// callers must test for empty rather than catch. A null poDocumentBE throws before the try
        /// block and is not logged.
        /// </summary>
        public string UploadDocument(string pszLanguageId, DocumentBE poDocumentBE, bool? poOverwriteDocument)
        {
            JalrevikSharePointServiceClient oClient = null;
            UploadDocumentRequest oRequest = new UploadDocumentRequest();
            oRequest.DestinationUrl = poDocumentBE.Path;
            oRequest.Document = poDocumentBE.Contenido;
            oRequest.DocumentFullName = poDocumentBE.Nombre;
            oRequest.LanguageId = pszLanguageId;
            oRequest.Overwrite = poOverwriteDocument;
            oRequest.DocumentTitle = poDocumentBE.Titulo;
            try
            {
                // The first argument names an endpoint in the application configuration; the
                // second replaces its address with the configured service address.
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                // Credentials are set before Open because the client's credentials cannot be
                // changed once its channel is open.
                ConfigureCredentials(oClient);
                oClient.Open();
                UploadDocumentResponse oResponse = oClient.UploadDocument(oRequest);
                oClient.Close();
                return oResponse.Guid.ToString();
            }
            catch (Exception ex)
            {
                // Every failure, service fault or not, is logged to the message queue and then
                // swallowed.
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                return string.Empty;
            }
            finally
            {
                oClient = null;
            }
        }

        /// <summary>
        /// Returns the document with its content, keeping the caller's id and request URL as Id and
        /// Path. The id must parse as a Guid; a malformed or null id throws from the Guid
        /// constructor before the try block, so that error is neither logged nor wrapped.
        /// </summary>
        public DocumentBE DownloadDocument(string pszLanguageId, string pszDocumentID, string pszReqURL)
        {
            JalrevikSharePointServiceClient oClient = null;

            DownloadDocumentRequest oRequest = new DownloadDocumentRequest();
            oRequest.Guid = new Guid(pszDocumentID);
            oRequest.RequestUrl = pszReqURL;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                DownloadDocumentResponse oResponse = oClient.DownloadDocument(oRequest);
                oClient.Close();
                return new DocumentBE { Id = pszDocumentID, Nombre = oResponse.Document.Name, Contenido = oResponse.Document.Content, Path = pszReqURL };
            }
            catch (Exception ex)
            {
                // Service faults are passed on without logging, while transport, timeout or
                // mapping errors are logged first; both kinds are rethrown to the caller.
                if (!(ex is FaultException)) Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                throw ex;
            }
            finally
            {
                oClient = null;
            }
        }

        /// <summary>
        /// Has no try block, so any exception from Guid parsing, Open or the service call
        /// propagates to the caller unlogged, and true is returned only when the whole call
        /// succeeds.
        /// </summary>
        public bool DeleteDocument(string pszLanguageId, string pszDocumentID, string pszReqURL)
        {
            JalrevikSharePointServiceClient oClient = null;

            DeleteDocumentRequest oRequest = new DeleteDocumentRequest();
            oRequest.Guid = new Guid(pszDocumentID);
            oRequest.RequestUrl = pszReqURL;
            oRequest.LanguageId = pszLanguageId;

            oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
            ConfigureCredentials(oClient);
            oClient.Open();
            oClient.DeleteDocument(oRequest);
            oClient.Close();
            return true;
        }

        /// <summary>
        /// Fetches metadata only (no content); the Guid rules for pszDocumentID match those of
        /// DownloadDocument.
        /// </summary>
        public DocumentBE GetDocument(string pszLanguageId, string pszDocumentID, string pszReqURL)
        {
            JalrevikSharePointServiceClient oClient = null;

            GetDocumentRequest oRequest = new GetDocumentRequest();
            oRequest.Guid = new Guid(pszDocumentID);
            oRequest.RequestUrl = pszReqURL;
            oRequest.LanguageId = pszLanguageId;
            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                GetDocumentResponse oResponse = oClient.GetDocument(oRequest);
                oClient.Close();

                DocumentBE oDocumentResponse = new DocumentBE();
                oDocumentResponse.Id = oResponse.DocumentDetails.Guid.ToString();
                oDocumentResponse.Nombre = oResponse.DocumentDetails.Name;
                // Path is set to the repository root, not to pszReqURL, so the returned entity
                // does not carry the request URL.
                oDocumentResponse.Path = msz_RepositoryURL;
                oDocumentResponse.Tamaño = oResponse.DocumentDetails.Size;
                oDocumentResponse.Titulo = oResponse.DocumentDetails.Title;
                oDocumentResponse.Extension = oResponse.DocumentDetails.Type;
                return oDocumentResponse;
            }
            catch (Exception ex)
            {
                if (!(ex is FaultException)) Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                oClient = null;
                throw ex;
            }
        }

        /// <summary>
        /// Sends all requested documents in one call and maps each returned detail record, in the
        /// order the service returns them. Each entry's Id must be a valid Guid; one bad Id throws
        /// while the request is built, before any service call. An empty input list produces a
        /// request with no search entries.
        /// </summary>
        public List<DocumentBE> GetDocuments(string pszLanguageId, List<DocumentBE> poDocumentsBESolicitados)
        {
            JalrevikSharePointServiceClient oClient = null;


            GetDocumentsRequest oRequest = new GetDocumentsRequest();
            oRequest.LanguageId = pszLanguageId;

            List<DocumentSearch> oLstDocumentSearch = new List<DocumentSearch>();
            foreach (DocumentBE oDoc in poDocumentsBESolicitados)
            {
                DocumentSearch oSearch = new DocumentSearch();
                // Each search pairs the parsed Guid with the entry's own Path as the request URL.
                oSearch.Guid = new Guid(oDoc.Id);
                oSearch.RequestUrl = oDoc.Path;
                oLstDocumentSearch.Add(oSearch);
            }
            oRequest.DocumentsToSearch = oLstDocumentSearch;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                GetDocumentsResponse oResponse = oClient.GetDocuments(oRequest);
                oClient.Close();

                List<DocumentBE> lstDocumentResponse = new List<DocumentBE>();
                // Content and Path are not filled here; only the metadata the detail record
                // carries is copied.
                foreach (DocumentDetails item in oResponse.DocumentsDetails)
                {
                    DocumentBE oDocumentResponse = new DocumentBE();
                    oDocumentResponse.Id = item.Guid.ToString();
                    oDocumentResponse.Nombre = item.Name;
                    oDocumentResponse.Tamaño = item.Size;
                    oDocumentResponse.Titulo = item.Title;
                    oDocumentResponse.Extension = item.Type;

                    lstDocumentResponse.Add(oDocumentResponse);
                }
                return lstDocumentResponse;
            }
            catch (Exception ex)
            {
                if (!(ex is FaultException)) Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                oClient = null;
                throw ex;
            }
        }

        /// <summary>
        /// Lists sites under the configured repository root and converts each into a full tree of
        /// sub-sites, libraries and folders through CargarSitio.
        /// </summary>
        public List<SiteBE> GetSites(string pszLanguageId)
        {
            JalrevikSharePointServiceClient oClient = null;


            GetSitesRequest oRequest = new GetSitesRequest();
            oRequest.WebApplicationUrl = msz_RepositoryURL;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                GetSitesResponse oResponse = oClient.GetSites(oRequest);
                oClient.Close();

                List<SiteBE> lstSiteResponse = new List<SiteBE>();
                foreach (Site item in oResponse.Sites)
                {
                    lstSiteResponse.Add(CargarSitio(item));
                }
                return lstSiteResponse;
            }
            catch (Exception ex)
            {
                if (!(ex is FaultException)) Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                oClient = null;
                throw ex;
            }
        }

        /// <summary>
        /// Runs the service search with pszSearchFilter as the query against the repository root,
        /// mapping results the same way as GetDocuments.
        /// </summary>
        public List<DocumentBE> SearchDocuments(string pszSearchFilter, string pszLanguageId)
        {
            JalrevikSharePointServiceClient oClient = null;

            SearchDocumentsRequest oRequest = new SearchDocumentsRequest();
            oRequest.LanguageId = pszLanguageId;
            oRequest.Query = pszSearchFilter;
            oRequest.RequestSiteUrl = msz_RepositoryURL;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                SearchDocumentsResponse oResponse = oClient.SearchDocuments(oRequest);
                oClient.Close();

                List<DocumentBE> lstDocumentResponse = new List<DocumentBE>();
                foreach (DocumentDetails item in oResponse.DocumentsDetails)
                {
                    DocumentBE oDocumentResponse = new DocumentBE();
                    oDocumentResponse.Id = item.Guid.ToString();
                    oDocumentResponse.Nombre = item.Name;
                    oDocumentResponse.Tamaño = item.Size;
                    oDocumentResponse.Titulo = item.Title;
                    oDocumentResponse.Extension = item.Type;

                    lstDocumentResponse.Add(oDocumentResponse);
                }
                return lstDocumentResponse;
            }
            catch (Exception ex)
            {
                if (!(ex is FaultException)) Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
                oClient = null;
                throw ex;
            }
        }

        /// <summary>
        /// Failures are logged and swallowed, so the method returns true in every case and the
        /// result cannot tell a caller whether the site was created.
        /// </summary>
        public bool AddSite(string pszLanguageId, string pszTitle, string pszSiteUrl)
        {
            JalrevikSharePointServiceClient oClient = null;

            AddSiteRequest oRequest = new AddSiteRequest();
            oRequest.RootUrl = msz_RepositoryURL;
            oRequest.Title = pszTitle;
            oRequest.SiteUrl = pszSiteUrl;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                oClient.AddSite(oRequest);
                oClient.Close();
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return true;
        }

        /// <summary>
        /// Builds the library's root from the repository root plus the site-relative URL; like
        /// AddSite, it logs any failure and still returns true.
        /// </summary>
        public bool AddDocumentLibrary(string pszLanguageId, string pszSiteUrl, string pszTitle, string pszDescription, string pszUrl)
        {
            JalrevikSharePointServiceClient oClient = null;

            AddDocLibraryRequest oRequest = new AddDocLibraryRequest();

            string sSiteUrl;
            if (!msz_RepositoryURL.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
            {
                sSiteUrl = msz_RepositoryURL + "/" + pszSiteUrl;
            }
            else
            {
                sSiteUrl = msz_RepositoryURL + pszSiteUrl;
            }

            oRequest.RootUrl = sSiteUrl;
            oRequest.Title = pszTitle;
            oRequest.Url = pszUrl;
            oRequest.Description = pszDescription;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                oClient.AddDocLibrary(oRequest);
                oClient.Close();
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return true;
        }

        /// <summary>
        /// Asks the service to create the folders of pszPath inside the list pszListTitle on the
        /// joined site URL; errors are logged and the result is always true.
        /// </summary>
        public bool AddFolders(string pszLanguageId, string pszSiteUrl, string pszListTitle, string pszPath)
        {
            JalrevikSharePointServiceClient oClient = null;

            AddFoldersRequest oRequest = new AddFoldersRequest();

            string sSiteUrl;
            // Same root-and-site joining as in AddDocumentLibrary.
            if (!msz_RepositoryURL.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
            {
                sSiteUrl = msz_RepositoryURL + "/" + pszSiteUrl;
            }
            else
            {
                sSiteUrl = msz_RepositoryURL + pszSiteUrl;
            }

            oRequest.RootUrl = sSiteUrl;
            oRequest.List = pszListTitle;
            oRequest.Path = pszPath;
            oRequest.LanguageId = pszLanguageId;    

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                oClient.AddFolders(oRequest);
                oClient.Close();
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return true;
        }

        /// <summary>
        /// Moves a file between the source and target URLs on the joined site; errors are logged
        /// and true is still returned.
        /// </summary>
        public bool MoveFile(string pszLanguageId, string pszSiteUrl, string pszSourceUrl, string pszTargetUrl)
        {
            JalrevikSharePointServiceClient oClient = null;

            MoveFileRequest oRequest = new MoveFileRequest();
            string sSiteUrl;
            // Same root-and-site joining as in AddDocumentLibrary.
            if (!msz_RepositoryURL.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
            {
                sSiteUrl = msz_RepositoryURL + "/" + pszSiteUrl;
            }
            else
            {
                sSiteUrl = msz_RepositoryURL + pszSiteUrl;
            }

            oRequest.RootUrl = sSiteUrl;
            oRequest.SourceUrl = pszSourceUrl;
            oRequest.TargetUrl = pszTargetUrl;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                oClient.MoveFile(oRequest);
                oClient.Close();
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return true;
        }

        /// <summary>
        /// Builds its request with the same request type and fields as MoveFile but calls the
        /// service's CopyFile operation; errors are logged and true is still returned.
        /// </summary>
        public bool CopyFile(string pszLanguageId, string pszSiteUrl, string pszSourceUrl, string pszTargetUrl)
        {
            JalrevikSharePointServiceClient oClient = null;

            MoveFileRequest oRequest = new MoveFileRequest();

            string sSiteUrl;
            // Same root-and-site joining as in AddDocumentLibrary.
            if (!msz_RepositoryURL.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
            {
                sSiteUrl = msz_RepositoryURL + "/" + pszSiteUrl;
            }
            else
            {
                sSiteUrl = msz_RepositoryURL + pszSiteUrl;
            }

            oRequest.RootUrl = sSiteUrl;
            oRequest.SourceUrl = pszSourceUrl;
            oRequest.TargetUrl = pszTargetUrl;
            oRequest.LanguageId = pszLanguageId;

            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                oClient.CopyFile(oRequest);
                oClient.Close();
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return true;
        }

        /// <summary>
        /// Returns a file's name and content. The result entity is created before the call, so on
        /// any failure the caller receives an empty DocumentBE rather than an exception.
        /// </summary>
        public DocumentBE GetFile(string pszLanguageId, string pszSiteUrl, string pszFileUrl)
        {
            JalrevikSharePointServiceClient oClient = null;
            GetFileRequest oRequest = new GetFileRequest();
            string sSiteUrl;
            // Same root-and-site joining as in AddDocumentLibrary.
            if (!msz_RepositoryURL.EndsWith("/") && !pszSiteUrl.StartsWith("/"))
            {
                sSiteUrl = msz_RepositoryURL + "/" + pszSiteUrl;
            }
            else
            {
                sSiteUrl = msz_RepositoryURL + pszSiteUrl;
            }

            oRequest.RootUrl = sSiteUrl;
            oRequest.FileUrl = pszFileUrl;
            oRequest.LanguageId = pszLanguageId;
            DocumentBE oDocument = new DocumentBE();
            try
            {
                oClient = new JalrevikSharePointServiceClient("BasicHttpBinding_IJalrevikSharePointService", msz_JalrevikSPServiceAddress);
                ConfigureCredentials(oClient);
                oClient.Open();
                GetFileResponse oResponse = oClient.GetFile(oRequest);
                oClient.Close();
                
                // Only Nombre and Contenido are filled; Id, Path and the other properties stay at
                // their defaults.
                oDocument.Nombre = oResponse.Document.Name;
                oDocument.Contenido = oResponse.Document.Content;
            }
            catch (Exception ex)
            {
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services"));
            }
            finally
            {
                oClient = null;
            }

            return oDocument;
        }

        #endregion

        #region Auxiliary Functions

        /// <summary>
        /// Applies the stored domain, user name and password as the Windows credential of the given
        /// client; every action calls it between creating and opening the client.
        /// </summary>
        void ConfigureCredentials(JalrevikSharePointServiceClient poCliente)
        {
            poCliente.ClientCredentials.Windows.ClientCredential.Domain = msz_Domain;
            poCliente.ClientCredentials.Windows.ClientCredential.UserName = msz_UserName;
            poCliente.ClientCredentials.Windows.ClientCredential.Password = msz_Password;
        }

        /// <summary>
        /// Recursively converts a service site into a SiteBE, descending through sub-sites and
        /// their document libraries. Null child collections become empty lists, so callers never
        /// see null Sites or DocumentLibraries.
        /// </summary>
        SiteBE CargarSitio(Site poSite)
        {
            SiteBE oSitio = new SiteBE();
            oSitio.Description = poSite.Description;
            oSitio.Title = poSite.Title;
            // Sub-sites are converted depth-first by calling this method again for each child.
            List<SiteBE> lstSites = new List<SiteBE>();
            if (poSite.Sites != null)
            {
                foreach (Site oSubSitio in poSite.Sites)
                {
                    lstSites.Add(CargarSitio(oSubSitio));
                }
            }
            oSitio.Sites = lstSites;
            List<DocumentLibraryBE> lstDocumentLibrary = new List<DocumentLibraryBE>();
            if (poSite.DocumentLibraries != null)
            {
                foreach (DocumentLibrary oDocumentLibrary in poSite.DocumentLibraries)
                {
                    lstDocumentLibrary.Add(CargarDocumentLibrary(oDocumentLibrary));
                }
            }
            oSitio.DocumentLibraries = lstDocumentLibrary;
            return oSitio;
        }

        /// <summary>
        /// Copies a library's description, name and URL and converts its folders through
        /// CargarFolder; a null folder collection becomes an empty list.
        /// </summary>
        DocumentLibraryBE CargarDocumentLibrary(DocumentLibrary poDocumentLibrary)
        {
            DocumentLibraryBE oDocumentLibrary = new DocumentLibraryBE();
            oDocumentLibrary.Description = poDocumentLibrary.Description;
            oDocumentLibrary.Name = poDocumentLibrary.Name;
            oDocumentLibrary.Url = poDocumentLibrary.Url;
            List<FolderBE> lstFolders = new List<FolderBE>();
            if (poDocumentLibrary.Folders != null)
            {
                foreach (Folder oFolderReq in poDocumentLibrary.Folders)
                {
                    lstFolders.Add(CargarFolder(oFolderReq));
                }
            }
            oDocumentLibrary.Folders = lstFolders;
            return oDocumentLibrary;
        }


        /// <summary>
        /// Recursively converts a folder and all its sub-folders; recursion ends at folders whose
        /// Folders collection is null or empty, each of which gets an empty list.
        /// </summary>
        FolderBE CargarFolder(Folder poFolder)
        {
            FolderBE oFolder = new FolderBE();
            oFolder.Name = poFolder.Name;
            oFolder.Url = poFolder.Url;
            List<FolderBE> lstFolders = new List<FolderBE>();
            if (poFolder.Folders != null)
            {
                foreach (Folder oSubFolderReq in poFolder.Folders)
                {
                    lstFolders.Add(CargarFolder(oSubFolderReq));
                }
            }
            oFolder.Folders = lstFolders;
            return oFolder;
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Loads all five settings from the COM configuration engine and checks that none is empty.
        /// Any failure along the way, including a missing XML node, a COM error or an empty value,
        /// is logged and replaced by a single ServiceManagerNotConfiguredException.
        /// </summary>
        private void ObtenerConfiguraciones()
        {
            try
            {
                ComApplication oConfigEngine = new ComApplication("JalrevikServiceConfig.Engine");
                // The XML returned for the fixed key is read from its first child, and each
                // setting is taken from a node under Properties.
                var oParameter = oConfigEngine.InvokeXml("GetServiceConfig", new object[] { "GDC" }).FirstChild;
                // Collects emptiness across all settings so every value is read before deciding,
                // instead of stopping at the first empty one.
                Boolean bIncomplete = false;

                // SelectSingleNode returns null for an absent node, so a missing setting fails
                // with a NullReferenceException and ends in the catch block below.
                msz_Domain = oParameter.SelectSingleNode("Properties/Domain").InnerText.Trim();
                if (string.IsNullOrEmpty(msz_Domain))
                    bIncomplete = true;

                msz_UserName = oParameter.SelectSingleNode("Properties/UserName").InnerText.Trim();
                if (string.IsNullOrEmpty(msz_UserName))
                    bIncomplete = true;

                msz_Password = oParameter.SelectSingleNode("Properties/Password").InnerText.Trim();
                ComApplication encode = new ComApplication("JALREVIKDataEncode.Encode");
                // The stored password is passed to a separate COM object for decryption, and
                // trailing null characters left by that call are trimmed before the emptiness
                // check.
                msz_Password = encode.InvokeString("Decrypt", new object[] { msz_Password }).Trim('\0');
                encode = null;
                if (string.IsNullOrEmpty(msz_Password))
                    bIncomplete = true;

                msz_RepositoryURL = oParameter.SelectSingleNode("Properties/WebApplicationUrl").InnerText.Trim();
                if (string.IsNullOrEmpty(msz_RepositoryURL))
                    bIncomplete = true;

                msz_JalrevikSPServiceAddress = oParameter.SelectSingleNode("Properties/JalrevikSharepointServiceAddress").InnerText.Trim();
                if (string.IsNullOrEmpty(msz_JalrevikSPServiceAddress))
                    bIncomplete = true;

                if (bIncomplete)
                {
                    // This exception is itself caught by the handler below, logged, and replaced
                    // by a new one with the same message.
                    throw new ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
                }
            }
            catch (Exception ex)
            {
                // The log entry uses a distinct source label so configuration failures can be told
                // apart from service call failures.
                Engine.SendToMessageQueue(LogEntityHelper.Fill(ex, "JALREVIK Core Services - ServiceManagerNotConfigured"));
                throw new ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
            }
        }

        #endregion

    }
}
