using BusinessEntities.TorvaTra;
using System;
using System.Collections.Generic;
using ServiceInterface.TorvaTra.DataContracts;
using ServiceInterface.TorvaTra.MessageContracts;

namespace ServiceInterface.TorvaTra.Translators
{
    /// <summary>
    /// Clase que tiene como fin traducir mensajes de Document.
    /// </summary>
    public static class DocumentTranslator
    {
        /// <summary>
        ///  Traslada la información del documento de los datos requeridos por Document que viene de la Request hacia los de la implementación (BE)
        /// </summary>
        /// <param name="pFrom">UploadDocumentRequest con la información del documento.</param>
        /// <returns>Devuelve las propiedades trasladadas a un objeto DocumentBE</returns>
        public static DocumentBE TranslateUploadDocumentRequestToBE(UploadDocumentRequest pFrom)
        {
            DocumentBE loTo = new DocumentBE();

            // DocumentInfo must be non-null; there is no check here, so a request without it
            // throws NullReferenceException.
            loTo.Nombre = pFrom.DocumentInfo.Name;
            loTo.Contenido = pFrom.DocumentInfo.Content; 
            loTo.Path = pFrom.TargetUrl; 

            // A null or empty title is stored as an empty string, so the business object never
            // carries a null Titulo.
            if (string.IsNullOrEmpty(pFrom.DocumentInfo.Title))
            {
                loTo.Titulo = string.Empty;
            }
            else
            {
                loTo.Titulo = pFrom.DocumentInfo.Title;
            }
            return loTo;
        }
        /// <summary>
        /// Traslada la información de Document.BE hacia los datos requeridos por Document: DownloadDocumentResponse
        /// </summary>
        /// <param name="pFrom">Document.BE la cual se debe trasladar.</param>
        /// <returns> Devuelve las propiedades trasladadas a un objeto DownloadDocumentResponse. </returns>
        public static DownloadDocumentResponse TranslateToDownloadDocumentResponse(DocumentBE pFrom)
        {
            DownloadDocumentResponse loTo = new DownloadDocumentResponse();
            DocumentInfo doumentInfo = new DocumentInfo();
            // Only the name and content are returned; title, size and path are not copied into the
            // download response.
            doumentInfo.Name = pFrom.Nombre;
            doumentInfo.Content = pFrom.Contenido;
            loTo.DocumentInfo = doumentInfo; 
            return loTo;
        }

        /// <summary>
        /// Traslada de la lista de SiteBE a la lista de sites de GetSitesResponse
        /// </summary>
        /// <param name="poSitesBE">Lista de SiteBE</param>
        /// <returns>Devuelve GetSitesResponse</returns>
        public static GetSitesResponse TransalteSitesBEToGetSitesResponse(List<SiteBE> poSitesBE)
        {
            // A null list throws on enumeration; an empty list yields a response with an empty
            // Sites list rather than null.
            GetSitesResponse loTo = new GetSitesResponse();
            List<Site> lstOB = new List<Site>();
            foreach (SiteBE item in poSitesBE)
            {
                lstOB.Add(CargarSitio(item));
            }
            loTo.Sites = lstOB;
           
            return loTo;
        }
        
        /// <summary>
        /// Traslada de la lista de DocumentBE a la lista de DocumentDetails.
        /// </summary>
        /// <param name="poDocumentsBE">Lista de DocumentBE</param>
        /// <returns>Devuelve SearchDocumentsResponse</returns>
        public static SearchDocumentsResponse TranslateDocumentsBEToSearchDocumentsResponse(List<DocumentBE> poDocumentsBE)
        {
            SearchDocumentsResponse loTO = new SearchDocumentsResponse();
			List<DocumentDetails> lstDocumentsTO = new List<DocumentDetails>();
            foreach (DocumentBE item in poDocumentsBE)
			{
				DocumentDetails loDocumentTO = new DocumentDetails();
                // new Guid(string) throws FormatException if Id is not a recognised GUID text, and
                // ArgumentNullException if it is null; one bad item aborts the whole response.
                loDocumentTO.Guid = new Guid (item.Id);
				loDocumentTO.Name = item.Nombre;
				loDocumentTO.Size = item.Tamaño;
				loDocumentTO.Title = item.Titulo; 
				loDocumentTO.Type = item.Extension;
				
				lstDocumentsTO.Add(loDocumentTO);
			}
			loTO.ListDocumentsDetails = lstDocumentsTO;

			return loTO;

        }


        /// <summary>
        /// Traslada de la lista de DocumentBE a la lista de DocumentDetails.
        /// </summary>
        /// <param name="poDocumentsBE">Lista de DocumentBE</param>
        /// <returns>Devuelve GetDocumentsResponse</returns>
        public static GetDocumentsResponse TranslateDocumentsBEToGetDocumentsResponse(List<DocumentBE> poDocumentsBE)
        {
            GetDocumentsResponse loTO = new GetDocumentsResponse();
            List<DocumentDetails> lstDocumentsTO = new List<DocumentDetails>();
            foreach (DocumentBE item in poDocumentsBE)
            {
                DocumentDetails loDocumentTO = new DocumentDetails();
                // Same mapping as the search response; a malformed Id throws here too and no
                // partial list is returned.
                loDocumentTO.Guid = new Guid(item.Id);
                loDocumentTO.Name = item.Nombre;
                loDocumentTO.Size = item.Tamaño;
                loDocumentTO.Title = item.Titulo;
                loDocumentTO.Type = item.Extension;

                lstDocumentsTO.Add(loDocumentTO);
            }
            loTO.DocumentsDetails = lstDocumentsTO;

            return loTO;

        }
        /// <summary>
        /// Maps a single document to its details; poDocumentsBE must be non-null and its Id must
        /// parse as a GUID.
        /// </summary>
        public static GetDocumentResponse TranslateDocumentsBEToGetDocumentResponse(DocumentBE poDocumentsBE)
        {
            GetDocumentResponse loTO = new GetDocumentResponse();
            DocumentDetails loDocumentTO = new DocumentDetails();
           
            // Throws on a null or non-GUID Id, as in the list translators.
            loDocumentTO.Guid = new Guid(poDocumentsBE.Id);
            loDocumentTO.Name = poDocumentsBE.Nombre;
            loDocumentTO.Size = poDocumentsBE.Tamaño;
            loDocumentTO.Title = poDocumentsBE.Titulo;
            loDocumentTO.Type = poDocumentsBE.Extension;

            loTO.DocumentDetails = loDocumentTO;

            return loTO;

        }

        /// <summary>
        /// Carga un Site con los datos normalizados de un SiteBE
        /// </summary>
        /// <param name="poSiteBE">SiteBE a normalizar</param>
        private static Site CargarSitio(SiteBE poSiteBE)
        {
            Site loSite = new Site();
            loSite.Description = poSiteBE.Description;
            loSite.Title = poSiteBE.Title;
            List<Site> lstSite = new List<Site>();
            // Recurses into child sites with no depth limit; a cycle in the SiteBE graph would
            // overflow the stack. Sites and DocumentLibraries must be non-null, even when empty.
            foreach (var item in poSiteBE.Sites)
            {
                lstSite.Add(CargarSitio(item));
            }
            loSite.Sites = lstSite;

            List<DocumentLibrary> lstDocumentLibrary = new List<DocumentLibrary>();
            foreach (var item in poSiteBE.DocumentLibraries)
            {
                lstDocumentLibrary.Add(CargarDocumentLibrary(item));
            }
            loSite.DocumentLibraries = lstDocumentLibrary;

            return loSite;

        }

        /// <summary>
        /// Carga un DocumentLibrary con los datos normalizados de un DocumentLibraryBE
        /// </summary>
        /// <param name="poDocumentLibraryBE">DocumentLibraryBE a normalizar.</param>
        private static DocumentLibrary CargarDocumentLibrary(DocumentLibraryBE poDocumentLibraryBE)
        {

            // Folders must be non-null, or enumeration throws; an empty collection yields an empty
            // Folders list.
            DocumentLibrary loDocumentLibrary = new DocumentLibrary();
            loDocumentLibrary.Description = poDocumentLibraryBE.Description;
            loDocumentLibrary.Name = poDocumentLibraryBE.Name;
            loDocumentLibrary.Url = poDocumentLibraryBE.Url;

            List<Folder> lstFolder = new List<Folder>();
            foreach (FolderBE item in poDocumentLibraryBE.Folders)
            {
                lstFolder.Add(CargarFolder(item));
            }
            loDocumentLibrary.Folders = lstFolder;

            return loDocumentLibrary;
        }

        /// <summary>
        /// Carga un Folder con los datos normalizados de un FolderBE.
        /// </summary>
        /// <param name="poFolderBE">FolderBE a normalizar.</param>
        private static Folder CargarFolder(FolderBE poFolderBE)
        {
            Folder loFolder = new Folder();
            loFolder.Name = poFolderBE.Name;
            loFolder.Url = poFolderBE.Url;


            List<Folder> lstFolder = new List<Folder>();
            // Same recursion as for sites: each folder maps its own subfolders, so depth follows
            // the source tree and Folders must never be null.
            foreach (FolderBE item in poFolderBE.Folders)
            {
                lstFolder.Add(CargarFolder(item));
            }
            loFolder.Folders = lstFolder;

            return loFolder;
        }


    }
}
