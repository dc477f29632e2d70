/*
 * Declares, with internal visibility because no access modifier is given, a document-repository
 * contract: upload, download, get, delete and search documents, list and add sites, add libraries
 * and folders, and move, copy or fetch files. Every member takes a language id, and results come
 * back as DocumentBE or SiteBE objects, lists of them, Booleans or a string.
 */
using System;
using System.Collections.Generic;

namespace ResourceAccess.TorvaTra.Interfaces
{
    interface IJalrevikDocRepositoryProvider
    {
        /// <summary>
        /// poOverwriteDocument is nullable, so callers may pass null besides true or false; what
        /// null means is up to the implementer.
        /// </summary>
        string UploadDocument(String pszLanguageId, BusinessEntities.TorvaTra.DocumentBE poDocumentBE, Boolean? poOverwriteDocument);
        BusinessEntities.TorvaTra.DocumentBE DownloadDocument(String pszLanguageId, String pszDocumentID, String pszReqURL);
        Boolean DeleteDocument(String pszLanguageId, String pszDocumentID, String pszReqURL);
        BusinessEntities.TorvaTra.DocumentBE GetDocument(String pszLanguageId, String pszDocumentID, String pszReqURL);
        List<BusinessEntities.TorvaTra.DocumentBE> GetDocuments(String pszLanguageId, List<BusinessEntities.TorvaTra.DocumentBE> poDocumentsBESolicitados);
        List<BusinessEntities.TorvaTra.SiteBE> GetSites(String pszLanguageId);
        List<BusinessEntities.TorvaTra.DocumentBE> SearchDocuments(string pszSearchFilter, String pszLanguageId);
        Boolean AddSite(String pszLanguageId, String pszTitle, String pszSiteUrl);
        Boolean AddDocumentLibrary(String pszLanguageId, String pszRootUrl, String pszTitle, String pszDescription, String pszSiteUrl);
        Boolean AddFolders(String pszLanguageId, String pszSiteUrl, String pszListTitle, String pszPath);
        Boolean MoveFile(String pszLanguageId, String pszSiteUrl, String pszSourceUrl, String pszTargetUrl);
        Boolean CopyFile(String pszLanguageId, String pszSiteUrl, String pszSourceUrl, String pszTargetUrl);
        BusinessEntities.TorvaTra.DocumentBE GetFile(String pszLanguageId, String pszSiteUrl, String pszFileUrl);
    }
}
