/*
 * Wraps the TorvaTra service client for document storage: upload, download, delete, one document's
 * details, a transaction's document list, search, and the site tree. Every public method builds a
 * request from its arguments and opens a client through OpenOBPIClient. It then makes one service
 * call, closes the client through CloseOBPIClient, and shapes the response. Upload and delete
 * return the service's boolean result and download returns a Document entity. The other methods
 * hand-build XML strings: TranslateBE gives each document's details, and the GetSites,
 * GetDocumentLibraries and GetFolders methods walk the site tree recursively, wrapping text
 * through ReturnWithCDataSection.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
namespace TelleTix.Helper{
    internal class TorvaTraServiceHelper{
        
        #region Private Atributtes
        
        /// <summary>
        /// Shared by every method of this class on the calling thread. Each call opens a new
        /// client here just before its service call, then closes and clears it right after the
        /// reply.
        /// </summary>
        [ThreadStatic]
        private static TelleTix.TorvaTraService.TorvaTraServiceClient m_oOBPIClient;

        #endregion

        #region Function UploadDocument
        /// <summary>
        /// Replaces any client still held from an earlier call with a new instance and opens it.
        /// Each public method calls this just before its single service operation.
        /// </summary>
        private static void OpenOBPIClient(){
            if (m_oOBPIClient != null){
                m_oOBPIClient = null;
            }
            m_oOBPIClient = new TelleTix.TorvaTraService.TorvaTraServiceClient();
            m_oOBPIClient.Open();
        }
        /// <summary>
        /// Closes and clears the client; the null check makes a second call do nothing.
        /// </summary>
        private static void CloseOBPIClient(){
            if (m_oOBPIClient != null){
                m_oOBPIClient.Close();
                m_oOBPIClient = null;
            }
        }
        /// <summary>
        /// Puts the document's name and bytes in a DocumentInfo and passes pbOverwrite through
        /// unchanged, including null. Returns the Result flag from the service's reply.
        /// </summary>
        public static bool UploadDocument(long plTrxId, string pszTargetUrl, string pszDocumentName, byte[] poDocument, Nullable<bool> pbOverwrite){
            TelleTix.TorvaTraService.UploadDocumentRequest oRequest = new TelleTix.TorvaTraService.UploadDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.TargetUrl = pszTargetUrl;
            oRequest.Overwrite = pbOverwrite;
            TelleTix.TorvaTraService.DocumentInfo oInfo = new TelleTix.TorvaTraService.DocumentInfo();
            oInfo.Name = pszDocumentName;
            oInfo.Content = poDocument;

            oRequest.DocumentInfo = oInfo;
            try
            {
                OpenOBPIClient();
                TelleTix.TorvaTraService.UploadDocumentResponse oResponse = m_oOBPIClient.UploadDocument(oRequest);
                // The client is closed before Result is read, so the reply object is only read
                // after the connection ends.
                CloseOBPIClient();
                return oResponse.Result;
            }
            catch
            {
                // Rethrows the original exception with its stack trace; the finally block still
                // runs afterwards.
                throw;
            }
            finally{
                // Clearing the locals here runs on both the success and the failure path.
                oRequest = null;
                oInfo = null;
            }
        }
        #endregion 

        #region Function DownloadDocument
    /// <summary>
    /// Devuelve un documento de una ubicación de biblioteca SharePoint
    /// </summary>
    /// <param name="plTrxId">Id de la instancia (objeto de Negocio)</param>
    /// <param name="pszDocumentGuid">Guid del documneto a descargar</param>
    public static TelleTix.DocumentEntities.Document DownloadDocument(long plTrxId, string pszDocumentGuid){
            // Requests the document by transaction id and guid, then copies the returned name and
            // content into a TelleTix Document entity rather than returning the service's
            // DocumentInfo.
            TelleTix.TorvaTraService.DownloadDocumentRequest oRequest = new TelleTix.TorvaTraService.DownloadDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.DocumentGuid = pszDocumentGuid;
            try{
                OpenOBPIClient();
                TelleTix.TorvaTraService.DownloadDocumentResponse oResponse = m_oOBPIClient.DownloadDocument(oRequest);
                CloseOBPIClient();
                TelleTix.DocumentEntities.Document oDocument = new TelleTix.DocumentEntities.Document();
                oDocument.Name = oResponse.DocumentInfo.Name;
                // Array assignment copies the reference, so the entity and the response share one
                // byte array.
                oDocument.Content = oResponse.DocumentInfo.Content;
                oResponse = null;
                return oDocument;
            }
            catch
            {
                throw;
            }
            finally
            {
                oRequest = null;
            }
        }
        #endregion

        #region Function DeleteDocument
        /// <summary>
        /// The guid goes in the request's Guid field, not a DocumentGuid field as in the download
        /// and detail requests.
        /// </summary>
        public static bool DeleteDocument(long plTrxId, string pszDocumentGuid)
        {
            TelleTix.TorvaTraService.DeleteDocumentRequest oRequest = new TelleTix.TorvaTraService.DeleteDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.Guid = pszDocumentGuid;
            try
            {
                OpenOBPIClient();
                TelleTix.TorvaTraService.DeleteDocumentResponse oResponse = m_oOBPIClient.DeleteDocument(oRequest);
                CloseOBPIClient();
                return oResponse.Result;
            }
            catch
            {
                throw;
            }
            finally
            {
                oRequest = null;
            }
        }
        #endregion

        #region Function GetSites
        /// <summary>
        /// Fetches the whole site tree in one call and turns it into an XML string through the
        /// private overload below, which recurses into child sites.
        /// </summary>
        public static string GetSites(){
            try
            {
                TelleTix.TorvaTraService.GetSitesRequest oRequest = new TelleTix.TorvaTraService.GetSitesRequest();
                OpenOBPIClient();
                TelleTix.TorvaTraService.GetSitesResponse oResponse = m_oOBPIClient.GetSites(oRequest);
                CloseOBPIClient();
                return GetSites(oResponse.Sites);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Emits one Site element per entry, holding its title, description, a DocumentLibraries
        /// block and a nested Sites block built by calling itself on the child list. A null list
        /// still yields an empty wrapper, so a site titled T, described D, with null libraries and
        /// null children becomes
        /// &lt;Site&gt;&lt;Title&gt;&lt;![CDATA[T]]&gt;&lt;/Title&gt;&lt;Description&gt;&lt;![CDATA[D]]&gt;&lt;/Description&gt;&lt;DocumentLibraries&gt;&lt;/DocumentLibraries&gt;&lt;Sites&gt;&lt;/Sites&gt;&lt;/Site&gt;.
        /// </summary>
        private static string GetSites(List<TelleTix.TorvaTraService.Site> lstFrom) {
            string strtemp = string.Empty;
            if (lstFrom != null)
            {
                foreach (TelleTix.TorvaTraService.Site oSite in lstFrom)
                {
                    string sztemp = "<Site><Title>" + ReturnWithCDataSection(oSite.Title) + "</Title><Description>" + ReturnWithCDataSection(oSite.Description) + "</Description>"+
                            GetDocumentLibraries(oSite.DocumentLibraries)+
                            GetSites(oSite.Sites)+
                            "</Site>";
                    strtemp += sztemp;
                }
            }
            return "<Sites>" + strtemp + "</Sites>";
        }
        /// <summary>
        /// Emits one DocumentLibrary element per entry with CDATA-wrapped name, description and
        /// url, followed by that library's folder tree. A null list gives
        /// &lt;DocumentLibraries&gt;&lt;/DocumentLibraries&gt;.
        /// </summary>
        private static string GetDocumentLibraries(List<TelleTix.TorvaTraService.DocumentLibrary> lstFrom)
        {
            string strtemp = string.Empty;
            if (lstFrom != null)
            {
                foreach (TelleTix.TorvaTraService.DocumentLibrary oDocumentLibrary in lstFrom)
                {


                    string sztemp = "<DocumentLibrary><Name>" + ReturnWithCDataSection(oDocumentLibrary.Name) + "</Name><Description>" + ReturnWithCDataSection(oDocumentLibrary.Description) + "</Description><Url>" + ReturnWithCDataSection(oDocumentLibrary.Url) + "</Url>" + GetFolders(oDocumentLibrary.Folders) + "</DocumentLibrary>";
                    strtemp += sztemp;
                }
            }
            return "<DocumentLibraries>" + strtemp + "</DocumentLibraries>";
        }
        /// <summary>
        /// Recurses through nested folders: each Folder holds its name, url and a Folders block for
        /// its children. Depth in the XML follows depth in the service data and stops where a child
        /// list is null or empty.
        /// </summary>
        private static string GetFolders(List<TelleTix.TorvaTraService.Folder> lstFrom)
        {
            string strtemp = string.Empty;
            if (lstFrom != null)
            {
                foreach (TelleTix.TorvaTraService.Folder oFolder in lstFrom)
                {
                    string sztemp = "<Folder><Name>" + ReturnWithCDataSection(oFolder.Name) + "</Name><Url>" + ReturnWithCDataSection(oFolder.Url) + "</Url>" + GetFolders(oFolder.Folders) + "</Folder>";
                    strtemp += sztemp;
                }
            }
            return "<Folders>" + strtemp + "</Folders>";
        }
        #endregion

        #region GetDocument
        /// <summary>
        /// Returns one document's details as a single DocumentDetails element, which is empty when
        /// the service sends no details.
        /// </summary>
        public static string GetDocument(long plTrxId, string pszDocumentGuid){
            TelleTix.TorvaTraService.GetDocumentRequest oRequest = new TelleTix.TorvaTraService.GetDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.DocumentGuid = pszDocumentGuid;
            try{
                OpenOBPIClient();
                TelleTix.TorvaTraService.GetDocumentResponse oResponse = m_oOBPIClient.GetDocument(oRequest);
                CloseOBPIClient();
                return TranslateBE(oResponse.DocumentDetails);
            }
            catch{
                throw;
            }
            finally{
                oRequest = null;
            }
        }
        #endregion

        #region GetDocuments
        /// <summary>
        /// Builds one DocumentDetails element per item, in service order, inside a DocumentsDetails
        /// root. A null list gives &lt;DocumentsDetails&gt;&lt;/DocumentsDetails&gt;.
        /// </summary>
        public static string GetDocuments(long plTrxId){
            TelleTix.TorvaTraService.GetDocumentsRequest oRequest = new TelleTix.TorvaTraService.GetDocumentsRequest();
            oRequest.TrxID = plTrxId;
            string szXml = string.Empty;
            try{
                OpenOBPIClient();
                TelleTix.TorvaTraService.GetDocumentsResponse oResponse = m_oOBPIClient.GetDocuments(oRequest);
                CloseOBPIClient();
                if (oResponse.DocumentsDetails != null){
                    foreach (TelleTix.TorvaTraService.DocumentDetails oDocumentDetails in oResponse.DocumentsDetails){
                        szXml += TranslateBE(oDocumentDetails);
                    }
                }
                oResponse = null;
                return "<DocumentsDetails>"+szXml+"</DocumentsDetails>";
            }
            catch{
                throw;
            }
            finally{
                oRequest = null;
            }
        }
        #endregion

        #region SearchDocuments
        /// <summary>
        /// Has the same shape as GetDocuments, but the query goes in SearchFilter and the results
        /// are read from ListDocumentsDetails.
        /// </summary>
        public static string SearchDocuments(long plTrxId, string pszQuery){
            TelleTix.TorvaTraService.SearchDocumentsRequest oRequest = new TelleTix.TorvaTraService.SearchDocumentsRequest();
            oRequest.TrxID = plTrxId;
            oRequest.SearchFilter = pszQuery;
            string szXml = string.Empty;
            try{
                OpenOBPIClient();
                TelleTix.TorvaTraService.SearchDocumentsResponse oResponse = m_oOBPIClient.SearchDocuments(oRequest);
                CloseOBPIClient();
                if (oResponse.ListDocumentsDetails != null){
                    foreach (TelleTix.TorvaTraService.DocumentDetails oDocumentDetails in oResponse.ListDocumentsDetails){
                        szXml += TranslateBE(oDocumentDetails);
                    }
                }
                oResponse = null;
                return "<DocumentsDetails>" + szXml + "</DocumentsDetails>";
            }
            catch{
                throw;
            }
            finally{
                oRequest = null;
            }
        }

        #endregion

        #region TranslateBE
        /// <summary>
        /// Name and Title are CDATA-wrapped, while Type, Size and Guid are written as plain text. A
        /// null input yields &lt;DocumentDetails&gt;&lt;/DocumentDetails&gt;. GetDocument returns
        /// that as is, and the list methods include it as an empty entry.
        /// </summary>
        static string TranslateBE(TelleTix.TorvaTraService.DocumentDetails poFrom){
            string lsztemp = string.Empty;
            if (poFrom != null){
                lsztemp = "<Name>" + ReturnWithCDataSection(poFrom.Name) + "</Name>"+
                        "<Title>" + ReturnWithCDataSection(poFrom.Title) + "</Title>" +
                        "<Type>"+poFrom.Type+"</Type>"+
                        "<Size>"+poFrom.Size.ToString()+"</Size>"+
                        "<Guid>"+poFrom.Guid.ToString()+"</Guid>";
            }
            return "<DocumentDetails>" + lsztemp + "</DocumentDetails>";
        }
        #endregion

        /// <summary>
        /// Wraps text in a CDATA section, so "a&lt;b" becomes &lt;![CDATA[a&lt;b]]&gt;. A null
        /// value becomes &lt;![CDATA[]]&gt; because string concatenation treats null as empty.
        /// </summary>
        private static string ReturnWithCDataSection(string pszValue) {
            return "<![CDATA["+pszValue+"]]>";
        }

    }
}
