using System;
using System.Collections.Generic;
using System.Linq;

namespace DaltaLio.Helper
{
    /// <summary>
    /// Helper que centraliza operaciones con el service OBPIService.
    /// </summary>
    class TorvaTraServiceHelper
    {
        /// <summary>
        /// Instancia del service OBPIService.
        /// </summary>
        private static TorvaTraService.TorvaTraServiceClient m_oOBPIClient;

        /// <summary>
        /// Metodo que se encarga de llamara al WCF encargado de operar con el service OBPIService.
        /// </summary>
        private static void OpenOBPIClient()
        {
            // Any earlier client is dropped here without Close or Abort, so a channel left open by
            // a call that threw before CloseOBPIClient is abandoned rather than shut down.
            if (m_oOBPIClient != null)
            {
                m_oOBPIClient = null;
            }

            // One static client is shared by every caller, so concurrent calls on different
            // threads overwrite each other's channel; calls into this helper must not overlap.
            m_oOBPIClient = new TorvaTraService.TorvaTraServiceClient();
            m_oOBPIClient.Open();
        }

        /// <summary>
        /// Metodo que se encarga de cerrar la instancia del service OBPIService.
        /// </summary>
        private static void CloseOBPIClient()
        {
            if (m_oOBPIClient != null)
            {
                // Close can throw if the channel is faulted; the field is then left set, and the
                // next OpenOBPIClient replaces it.
                m_oOBPIClient.Close();
                m_oOBPIClient = null;
            }
        }

        /// <summary>
        /// Upload a document to targetUrl.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <param name="pszTargetUrl">Target url where document is uploaded.</param>
        /// <param name="pszDocumentName">Document´s name.</param>
        /// <param name="poDocument">Document´s binary content.</param>
        /// <param name="pbOverwrite">Overwrite document's content if already exits.</param>
        /// <returns>True if document is sucesfully uploaded.</returns>
        public static bool UploadDocument(long plTrxId, string pszTargetUrl, string pszDocumentName, byte[] poDocument, bool? pbOverwrite)
        {
            TorvaTraService.UploadDocumentRequest oRequest = null;
            TorvaTraService.DocumentInfo oDocumentInfo = null;
            TorvaTraService.UploadDocumentResponse oResponse = null;

            oRequest = new TorvaTraService.UploadDocumentRequest();
            oRequest.TrxID= plTrxId;
            oRequest.TargetUrl= pszTargetUrl;
            // A null value passes to the service as "not specified", which differs from false.
            oRequest.Overwrite= pbOverwrite;
            oDocumentInfo = new TorvaTraService.DocumentInfo();
            oDocumentInfo.Name = pszDocumentName;
            oDocumentInfo.Content = poDocument;
            oRequest.DocumentInfo = oDocumentInfo;

            try
            {
                // Open, call and Close happen inside the try, so a failure at any step reaches the
                // caller unchanged, and the client stays open when the call itself throws.
                OpenOBPIClient();
                oResponse = m_oOBPIClient.UploadDocument(oRequest);
                CloseOBPIClient();
                // Result is read after the channel is closed; the response object is already fully
                // received, so closing first does not affect it.
                return oResponse.Result;
            }
            catch
            {
                throw;
            }
            finally
            {
                oRequest = null;
                oDocumentInfo = null;
            }
        }

        /// <summary>
        /// Download document specified by its unique identifier.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <param name="pszDocumentGuid">Document unique identifier.</param>
        /// <returns>Document's name and content.</returns>
        public static object[] DownloadDocument(long plTrxId, string pszDocumentGuid)
        {
            TorvaTraService.DownloadDocumentRequest oRequest = null;
            TorvaTraService.DownloadDocumentResponse oResponse = null;
            // Slot 0 holds the document name and slot 1 holds the byte content, and COM callers
            // read the result by position.
            object[] objResult = new object[2];

            oRequest = new TorvaTraService.DownloadDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.DocumentGuid = pszDocumentGuid;

            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.DownloadDocument(oRequest);
                CloseOBPIClient();
                // If the service returns no DocumentInfo, this throws a NullReferenceException
                // after the channel has already been closed.
                objResult[0] = oResponse.DocumentInfo.Name;
                objResult[1] = oResponse.DocumentInfo.Content;
                oResponse = null;
                return objResult;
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

        /// <summary>
        /// Delete document specified by its unique identifier.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <param name="pszDocumentGuid">Document unique identifier.</param>
        /// <returns>True if document is deleted.</returns>
        public static bool DeleteDocument(long plTrxId, string pszDocumentGuid)
        {
            TorvaTraService.DeleteDocumentRequest oRequest = null;
            TorvaTraService.DeleteDocumentResponse oResponse = null;

            oRequest = new TorvaTraService.DeleteDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.Guid = pszDocumentGuid;
            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.DeleteDocument(oRequest);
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

        /// <summary>
        /// Get sites tree from root.
        /// </summary>
        /// <returns>Sites tree.</returns>
        public static string GetSites()
        {
            TorvaTraService.GetSitesResponse oResponse = null;

            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.GetSites(new TorvaTraService.GetSitesRequest());
                CloseOBPIClient();
                // The response is converted to XML only after Close, so the channel is not held
                // open while the site tree is walked.
                return GetSites(oResponse.Sites);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Convert a list of sites to an XML representation of such list.
        /// </summary>
        /// <param name="lstFrom">List to convert.</param>
        /// <returns>XML converted from lstFrom.</returns>
        private static string GetSites(List<TorvaTraService.Site> lstFrom)
        {
            string strResult = string.Empty;
            if (lstFrom != null)
            {
                foreach (TorvaTraService.Site oItem in lstFrom)
                {
                    // Description is wrapped in CDATA inline rather than through
                    // ReturnWithCDataSection, but the output is the same. Any text that contains
                    // "]]>" ends the section early and breaks the XML.
                    string strAux = "<Site>" +
                                  "<Title>" + ReturnWithCDataSection(oItem.Title) + "</Title>" +
                                  "<Description><![CDATA[" + oItem.Description + "]]></Description>" +
                                  GetDocumentLibraries(oItem.DocumentLibraries) +
                                  GetSites(oItem.Sites) +
                                "</Site>";
                    strResult += strAux;
                }
            }

            // A null or empty list still yields an empty <Sites></Sites>, so callers always
            // receive a root element.
            return "<Sites>" + strResult + "</Sites>"; 
        }

        /// <summary>
        /// Convert a list of document libraries to en XML representation of such list.
        /// </summary>
        /// <param name="lstFrom">List to convert</param>
        /// <returns>XML converted from lstFrom.</returns>
        private static string GetDocumentLibraries(List<TorvaTraService.DocumentLibrary> lstFrom)
        {
            string strResult = string.Empty;
            if (lstFrom != null)
            {
                foreach (TorvaTraService.DocumentLibrary oItem in lstFrom)
                {
                    string strAux = "<DocumentLibrary>" +
                                    "<Name>" + ReturnWithCDataSection(oItem.Name) + "</Name>" +
                                    "<Description>" + ReturnWithCDataSection(oItem.Description) + "</Description>" +
                                    "<Url>" + ReturnWithCDataSection(oItem.Url) + "</Url>" +
                                    GetFolders(oItem.Folders) +
                                    "</DocumentLibrary>";
                    strResult += strAux;
                }
            }

            // Every library has a <DocumentLibraries> wrapper, even with no entries; an example is
            // <DocumentLibraries></DocumentLibraries>.
            return "<DocumentLibraries>" + strResult + "</DocumentLibraries>";
        }

        /// <summary>
        /// Convert a list of folders to en XML representation of such list.
        /// </summary>
        /// <param name="lstFrom">List of folders to convert.</param>
        /// <returns>XML converted from lstFrom.</returns>
        private static string GetFolders(List<TorvaTraService.Folder> lstFrom)
        {
            string strResult = string.Empty;
            if (lstFrom != null)
            {
                foreach (TorvaTraService.Folder oItem in lstFrom)
                {
                    string strAux = "<Folder>" +
                                    "<Name>" + ReturnWithCDataSection(oItem.Name) + "</Name>" +
                                    "<Url>" + ReturnWithCDataSection(oItem.Url) + "</Url>" +
                                    GetFolders(oItem.Folders) +
                                    "</Folder>";
                    strResult += strAux;
                }
            }

            return "<Folders>" + strResult + "</Folders>";
        }

        /// <summary>
        /// Get document details specified by its unique identifier.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <param name="pszDocumentGuid">Document unique identifier.</param>
        /// <returns>Document details.</returns>
        public static string GetDocument(long plTrxId, string pszDocumentGuid)
        {
            TorvaTraService.GetDocumentRequest oRequest = null;
            TorvaTraService.GetDocumentResponse oResponse = null;

            oRequest = new TorvaTraService.GetDocumentRequest();
            oRequest.TrxID = plTrxId;
            oRequest.DocumentGuid = pszDocumentGuid;
            
            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.GetDocument(oRequest);
                CloseOBPIClient();
                // TranslateBE turns null details into an empty <DocumentDetails></DocumentDetails>
                // instead of throwing.
                return TranslateBE(oResponse.DocumentDetails);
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

        /// <summary>
        /// Get details of all documents within a process instance.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <returns>XML with documents details.</returns>
        public static string GetDocuments(long plTrxId)
        {
            TorvaTraService.GetDocumentsRequest oRequest = null;
            TorvaTraService.GetDocumentsResponse oResponse = null;
            string strResult = string.Empty;

            oRequest = new TorvaTraService.GetDocumentsRequest();
            oRequest.TrxID = plTrxId;

            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.GetDocuments(oRequest);
                CloseOBPIClient();

                if (oResponse.DocumentsDetails != null)
                {
                    foreach (TorvaTraService.DocumentDetails oItem in oResponse.DocumentsDetails)
                    {
                        // The items are appended one after another in the order the service
                        // returns them. Repeated string concatenation costs quadratic time for
                        // long lists.
                        strResult += TranslateBE(oItem);
                    }                  
                }

                oResponse = null;
                // An empty or null list gives "<DocumentsDetails></DocumentsDetails>", which is
                // the same shape that SearchDocuments returns.
                return "<DocumentsDetails>" + strResult + "</DocumentsDetails>";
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

        /// <summary>
        /// Get details of all documents based on query specified.
        /// </summary>
        /// <param name="plTrxId">Transaction identity.</param>
        /// <param name="pszQuery">query</param>
        /// <returns>XML with documents details.</returns>
        public static string SearchDocuments(long plTrxId, string pszQuery)
        {
            TorvaTraService.SearchDocumentsRequest oRequest = null;
            TorvaTraService.SearchDocumentsResponse oResponse = null;
            string strResult = string.Empty;

            oRequest = new TorvaTraService.SearchDocumentsRequest();
            oRequest.TrxID= plTrxId;
            // The query text is passed to the service exactly as given; its syntax is interpreted
            // there.
            oRequest.SearchFilter = pszQuery;
            try
            {
                OpenOBPIClient();
                oResponse = m_oOBPIClient.SearchDocuments(oRequest);
                CloseOBPIClient();

                if (oResponse.ListDocumentsDetails != null)
                {
                    foreach (TorvaTraService.DocumentDetails oItem in oResponse.ListDocumentsDetails)
                    {
                        strResult += TranslateBE(oItem);
                    }
                }

                oResponse = null;
                return "<DocumentsDetails>" + strResult + "</DocumentsDetails>";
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

        /// <summary>
        /// Translate a DocumentDetails BE into a XML.
        /// </summary>
        /// <param name="poFrom">DocumentDetails BE to be translate.</param>
        /// <returns>XML representing DocumentDetails BE.</returns>
        private static string TranslateBE(TorvaTraService.DocumentDetails poFrom)
        {
            string strResult = string.Empty;

            if (poFrom != null)
            {
                strResult = "<Name>" + ReturnWithCDataSection(poFrom.Name)+ "</Name>" +
                            "<Title>" + ReturnWithCDataSection(poFrom.Title) + "</Title>" +
                            "<Type>" + poFrom.Type + "</Type>" +
                            "<Size>" + poFrom.Size.ToString() + "</Size>" +
                            "<Guid>" + poFrom.Guid.ToString() + "</Guid>";
            }

            return "<DocumentDetails>" + strResult + "</DocumentDetails>";
        }

        /// <summary>
        /// Wraps a value that represents a string value with a CData section.
        /// </summary>
        /// <param name="pszValue">The string value to be wrapped.</param>
        /// <returns>A string with a CData section.</returns>
        private static string ReturnWithCDataSection(string pszValue)
        {
            // A null value becomes an empty CDATA section, "<![CDATA[]]>". The value is not
            // escaped, so an embedded "]]>" splits the section.
            return "<![CDATA[" + pszValue + "]]>";
        }
    }
}
