/*
 * Service class that implements ITorvaTraService and IRestrictedTorvaTra through explicit
 * interface members. Each member calls a private worker inside try/catch and hands any exception
 * to ManejoException. Most workers first set the instance field LanguageId from GetDefaultLanguage
 * and load a PackageBE by TrxID or SecureTrxID. They then call a business object from
 * DocumentFactory, SiteFactory, InstanceFactory or AttributeFactory, converting between message
 * contracts and business entities through the translators. The plain, Secure and token variants of
 * each instance and attribute operation converge on shared underscore-prefixed workers, which read
 * LanguageId from the instance rather than taking it as a parameter.
 */
namespace ServiceInterface.TorvaTra.ServiceImplementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Caching;
    using System.ServiceModel;
    using System.Xml;
    using BusinessEntities.BusinessProcess.Function;
    using BusinessEntities.TorvaTra;
    using BusinessEntities.TorvaTra.Instance;
    using BusinessLogic.BusinessProcess;
    using BusinessLogic.BusinessProcess.Factories;
    using BusinessLogic.Common.Exceptions;
    using BusinessLogic.TorvaTra;
    using BusinessLogic.TorvaTra.Factories;
    using InstanceFactory = BusinessLogic.TorvaTra.Factories.InstanceFactory;
    using BusinessLogic.TorvaTra.Interfaces;
    using MessageContracts;
    using ServiceInterface.Common;
    using ServiceInterface.TorvaTra.ServiceContracts;
    using ServiceInterface.TorvaTra.Translators;

    /// <summary>
    /// Servicio de obpi.
    /// </summary>
    public partial class TorvaTraService : JalrevikServiceBase, ITorvaTraService, IRestrictedTorvaTra
    {
        #region ITorvaTraService Members

        /// <summary>
        /// Every wrapper in these regions except ValidateSession returns the worker's response
        /// directly. When the worker throws, the exception goes to ManejoException, and if that
        /// handler returns instead of rethrowing, the caller receives null.
        /// </summary>
        UploadDocumentResponse ITorvaTraService.UploadDocument(UploadDocumentRequest poRequest)
        {
            try
            {
                return this.UploadDocument(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        UploadDocumentResponse ITorvaTraService.UploadDocumentRelativeUrl(UploadDocumentRelativeUrlRequest poRequest)
        {
            try
            {
                return this.UploadDocumentRelativeUrl(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        DownloadDocumentResponse ITorvaTraService.DownloadDocument(DownloadDocumentRequest poRequest)
        {
            try
            {
                return this.DownloadDocument(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        DeleteDocumentResponse ITorvaTraService.DeleteDocument(DeleteDocumentRequest poRequest)
        {
            try
            {
                return this.DeleteDocument(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        /// <summary>
        /// GetSites takes no request, so its worker loads no package and lists sites for the
        /// default language only.
        /// </summary>
        GetSitesResponse ITorvaTraService.GetSites()
        {
            try
            {
                return this.GetSites();
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        SearchDocumentsResponse ITorvaTraService.SearchDocuments(SearchDocumentsRequest poRequest)
        {
            try
            {
                return this.SearchDocuments(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        GetDocumentsResponse ITorvaTraService.GetDocuments(GetDocumentsRequest poRequest)
        {
            try
            {
                return this.GetDocuments(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        GetDocumentResponse ITorvaTraService.GetDocument(GetDocumentRequest poRequest)
        {
            try
            {
                return this.GetDocument(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AddSiteResponse ITorvaTraService.AddSite(AddSiteRequest poRequest)
        {
            try
            {
                return this.AddSite(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AddDocumentLibraryResponse ITorvaTraService.AddDocumentLibrary(AddDocumentLibraryRequest poRequest)
        {
            try
            {
                return this.AddDocumentLibrary(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AddFoldersResponse ITorvaTraService.AddFolders(AddFoldersRequest poRequest)
        {
            try
            {
                return this.AddFolders(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        MoveFileResponse ITorvaTraService.MoveFile(MoveFileRequest poRequest)
        {
            try
            {
                return this.MoveFile(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        /// <summary>
        /// CopyFile shares MoveFileRequest and MoveFileResponse with MoveFile; only the worker it
        /// calls is different.
        /// </summary>
        MoveFileResponse ITorvaTraService.CopyFile(MoveFileRequest poRequest)
        {
            try
            {
                return this.CopyFile(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        GetFileResponse ITorvaTraService.GetFile(GetFileRequest poRequest)
        {
            try
            {
                return this.GetFile(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }
        #endregion

        #region ITorvaTraService Members

        /// <summary>
        /// Plain and Secure pairs in these regions take different request types but end in the same
        /// worker, for example ActivityEnd and ActivityEndSecure both reach _ActivityEnd.
        /// </summary>
        ActivityEndResponse ITorvaTraService.ActivityEnd(ActivityEndRequest poRequest)
        {
            try
            {
                return this.ActivityEnd(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        ActivityEndResponse ITorvaTraService.ActivityEndSecure(ActivityEndSecureRequest poRequest)
        {
            try
            {
                return this.ActivityEndSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceDelOneResponse ITorvaTraService.InstanceDelOne(InstanceDelOneRequest poRequest)
        {
            try
            {
                return this.InstanceDelOne(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceDelOneResponse ITorvaTraService.InstanceDelOneSecure(InstanceDelOneSecureRequest poRequest)
        {
            try
            {
                return this.InstanceDelOneSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceLockUnLockResponse ITorvaTraService.InstanceLockUnLock(InstanceLockUnLockRequest poRequest)
        {
            try
            {
                return this.InstanceLockUnLock(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceLockUnLockResponse ITorvaTraService.InstanceLockUnLockSecure(InstanceLockUnLockSecureRequest poRequest)
        {
            try
            {
                return this.InstanceLockUnLockSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        /// <summary>
        /// Unlike its neighbours, InstanceSeriesGetDelimiter has no Secure or token variant and its
        /// worker loads no package.
        /// </summary>
        InstanceSeriesGetDelimiterResponse ITorvaTraService.InstanceSeriesGetDelimiter(InstanceSeriesGetDelimiterRequest poRequest)
        {
            try
            {
               return this.InstanceSeriesGetDelimiter(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceStateChangeOneResponse ITorvaTraService.InstanceStateChangeOne(InstanceStateChangeOneRequest poRequest)
        {
            try
            {
                return this.InstanceStateChangeOne(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceStateChangeOneResponse ITorvaTraService.InstanceStateChangeOneSecure(InstanceStateChangeOneSecureRequest poRequest)
        {
            try
            {
                 return this.InstanceStateChangeOneSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        #endregion

        #region ITorvaTraService Members

        AttributeGetValueResponse ITorvaTraService.AttributeGetValue(AttributeGetValueRequest poRequest)
        {
            try
            {
                return this.AttributeGetValue(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetValueResponse ITorvaTraService.AttributeGetValueSecure(AttributeGetValueSecureRequest poRequest)
        {
            try
            {
                return this.AttributeGetValueSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetContentTypeResponse ITorvaTraService.AttributeGetContentType(AttributeGetContentTypeRequest poRequest)
        {
            try
            {
                 return this.AttributeGetContentType(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetContentTypeResponse ITorvaTraService.AttributeGetContentTypeSecure(AttributeGetContentTypeSecureRequest poRequest)
        {
            try
            {
                return this.AttributeGetContentTypeSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetValueExtendedResponse ITorvaTraService.AttributeGetValueExtended(AttributeGetValueExtendedRequest poRequest)
        {
            try
            {
                return this.AttributeGetValueExtended(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetValueExtendedResponse ITorvaTraService.AttributeGetValueExtendedSecure(AttributeGetValueExtendedSecureRequest poRequest)
        {
            try
            {
                return this.AttributeGetValueExtendedSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        #endregion

        #region ITorvaTraService Members

        ActivityCancelResponse ITorvaTraService.ActivityCancel(ActivityCancelRequest poRequest)
        {
            try
            {
                return this.ActivityCancel(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        ActivityCancelResponse ITorvaTraService.ActivityCancelSecure(ActivityCancelSecureRequest poRequest)
        {
            try
            {
                return this.ActivityCancelSecure(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        #endregion

        #region ITorvaTraService Members

        /// <summary>
        /// Result starts as false, so if ValidateSession throws and ManejoException returns, the
        /// caller gets a response reporting false rather than null.
        /// </summary>
        ValidateSessionResponse ITorvaTraService.ValidateSession(ValidateSessionRequest poRequest)
        {
            ValidateSessionResponse loResponse = new ValidateSessionResponse
            {
                Result = false
            };

            try
            {
                // Only UsrId and GUID are read from the request, and they go to the
                // ValidateSession overload that takes a user id and a GUID.
                loResponse.Result = this.ValidateSession(poRequest.UsrId, poRequest.GUID);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return loResponse;
        }

        #endregion

        #region Restricted OBPI

        /// <summary>
        /// These members share names with ITorvaTraService members but take token request types.
        /// They call the *Token workers, which reject a request whose Token is null or empty before
        /// any package lookup.
        /// </summary>
        ActivityEndResponse IRestrictedTorvaTra.ActivityEnd(ActivityEndTokenRequest poRequest)
        {
            try
            {
                return this.ActivityEndToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceDelOneResponse IRestrictedTorvaTra.InstanceDelOne(InstanceDelOneTokenRequest poRequest)
        {
            try
            {
                return this.InstanceDelOneToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceLockUnLockResponse IRestrictedTorvaTra.InstanceLockUnLock(InstanceLockUnLockTokenRequest poRequest)
        {
            try
            {
                 return this.InstanceLockUnLockToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        InstanceStateChangeOneResponse IRestrictedTorvaTra.InstanceStateChangeOne(InstanceStateChangeOneTokenRequest poRequest)
        {
            try
            {
                return this.InstanceStateChangeOneToken(poRequest);  
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetValueResponse IRestrictedTorvaTra.AttributeGetValue(AttributeGetValueTokenRequest poRequest)
        {
            try
            {
                return this.AttributeGetValueToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetContentTypeResponse IRestrictedTorvaTra.AttributeGetContentType(AttributeGetContentTypeTokenRequest poRequest)
        {
            try
            {
                return this.AttributeGetContentTypeToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        AttributeGetValueExtendedResponse IRestrictedTorvaTra.AttributeGetValueExtended(AttributeGetValueExtendedTokenRequest poRequest)
        {
            try
            {
                return this.AttributeGetValueExtendedToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        ActivityCancelResponse IRestrictedTorvaTra.ActivityCancel(ActivityCancelTokenRequest poRequest)
        {
            try
            {
               return this.ActivityCancelToken(poRequest);
            }
            catch (Exception ex)
            {
                this.ManejoException(ex);
            }

            return null;
        }

        #endregion

        #region Documents Methods

        /// <summary>
        /// DocumentTranslator turns the whole request into a business entity, which is uploaded in
        /// the context of the package loaded by TrxID. Overwrite is passed as a separate argument.
        /// </summary>
        private UploadDocumentResponse UploadDocument(UploadDocumentRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var document = DocumentFactory.Create();

            UploadDocumentResponse loResponse = new UploadDocumentResponse();

            loResponse.Result = document.UploadDocument(loPkgBE, DocumentTranslator.TranslateUploadDocumentRequestToBE(poRequest), poRequest.Overwrite);
            
            return loResponse;
        }

        /// <summary>
        /// Same flow as UploadDocument, but SiteUrl, FullName, Title and Content go straight to the
        /// other UploadDocument overload without a translator. Both methods return the same
        /// response type.
        /// </summary>
        private UploadDocumentResponse UploadDocumentRelativeUrl(UploadDocumentRelativeUrlRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var document = DocumentFactory.Create();

            UploadDocumentResponse loResponse = new UploadDocumentResponse();

            loResponse.Result = document.UploadDocument(loPkgBE, poRequest.SiteUrl, poRequest.FullName, poRequest.Title, poRequest.Content, poRequest.Overwrite);

            return loResponse;
        }

        /// <summary>
        /// The document identified by DocumentGuid is fetched in the package's context, and
        /// DocumentTranslator builds the whole response from the business result.
        /// </summary>
        private DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return DocumentTranslator.TranslateToDownloadDocumentResponse(DocumentFactory.Create().DownloadDocument(loPkgBE, poRequest.DocumentGuid));
        }

        private DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            // Result carries whatever DeleteDocument reports for the Guid within the loaded
            // package's context.
            PackageBE loPkgBE = BusinessLogic.BusinessProcess.Factories.PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var loDocumentBL = DocumentFactory.Create();

            DeleteDocumentResponse loResponse = new DeleteDocumentResponse
            {
                Result = loDocumentBL.DeleteDocument(loPkgBE, poRequest.Guid)
            };

            return loResponse;
        }

        private GetSitesResponse GetSites()
        {
            // The default language is kept in a local variable and passed explicitly to GetSites;
            // the LanguageId field is not changed.
            var loLanguage = this.GetDefaultLanguage(string.Empty, string.Empty, string.Empty).LanguageId;

            var loDocumentBL = DocumentFactory.Create();

            var sites = loDocumentBL.GetSites(loLanguage);

            return DocumentTranslator.TransalteSitesBEToGetSitesResponse(sites);
        }

        /// <summary>
        /// Only the filter and the package's PngId, LanguageId and VersionId reach the search. The
        /// language here comes from the package, not from the instance field set two lines below.
        /// </summary>
        private SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);
        
            var loDocumentBL = DocumentFactory.Create();

            var searchDocuments = loDocumentBL.SearchDocuments(poRequest.SearchFilter, loPkgBE.PngId, loPkgBE.LanguageId, loPkgBE.VersionId);

            return DocumentTranslator.TranslateDocumentsBEToSearchDocumentsResponse(searchDocuments);
        }

        private GetDocumentsResponse GetDocuments(GetDocumentsRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, null).LanguageId;

            // GetDocuments receives the whole package, so the documents returned depend solely on
            // that package.
            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);
        
            var loDocumentBL = DocumentFactory.Create();

            var documents = loDocumentBL.GetDocuments(loPkgBE);

            return DocumentTranslator.TranslateDocumentsBEToGetDocumentsResponse(documents);
        }

        private GetDocumentResponse GetDocument(GetDocumentRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var loDocumentBL = DocumentFactory.Create();

            // The business call takes the GUID first and the package second, the reverse of
            // DownloadDocument's argument order.
            var document = loDocumentBL.GetDocument(poRequest.DocumentGuid, loPkgBE);

            return DocumentTranslator.TranslateDocumentsBEToGetDocumentResponse(document);
        }
   
        #endregion

        #region Sites

        /// <summary>
        /// The new site is created under the loaded package's context with the request's Title and
        /// SiteUrl, and the business layer's return value becomes Result.
        /// </summary>
        private AddSiteResponse AddSite(AddSiteRequest poRequest)
        {
            
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var loSiteBL = SiteFactory.Create();

            AddSiteResponse response = new AddSiteResponse();
            response.Result = loSiteBL.AddSite(loPkgBE, poRequest.Title, poRequest.SiteUrl);

            return response;
            
        }

        #endregion

        #region Document Library

        private AddDocumentLibraryResponse AddDocumentLibrary(AddDocumentLibraryRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var documentBL = DocumentFactory.Create();

            AddDocumentLibraryResponse response = new AddDocumentLibraryResponse();
            // The library is added under SiteUrl with the given title, description and URL, all in
            // the context of the package loaded by TrxID.
            response.Result = documentBL.AddDocumentLibrary(loPkgBE, poRequest.SiteUrl, poRequest.Title, poRequest.Description, poRequest.Url);

            return response;
        }

        #endregion

        #region Folders

        private AddFoldersResponse AddFolders(AddFoldersRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var documentBL = DocumentFactory.Create();

            AddFoldersResponse response = new AddFoldersResponse();
            // Path is passed to AddFolders as one value together with the site and list title; how
            // it is split into folders is left to the business layer.
            response.Result = documentBL.AddFolders(loPkgBE, poRequest.SiteUrl, poRequest.ListTitle, poRequest.Path);

            return response;
        }

        private MoveFileResponse MoveFile(MoveFileRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var documentBL = DocumentFactory.Create();
            
            MoveFileResponse response = new MoveFileResponse();
            // SourceUrl and TargetUrl are both relative to SiteUrl as far as this call is
            // concerned; Result is the business layer's return value.
            response.Result = documentBL.MoveFile(loPkgBE, poRequest.SiteUrl, poRequest.SourceUrl, poRequest.TargetUrl);
         
            return response;
        }

        private MoveFileResponse CopyFile(MoveFileRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var documentBL = DocumentFactory.Create();

            MoveFileResponse response = new MoveFileResponse();

            // Same arguments as MoveFile, but CopyFile is called on the business object.
            response.Result = documentBL.CopyFile(loPkgBE, poRequest.SiteUrl, poRequest.SourceUrl, poRequest.TargetUrl);

            return response;
        }

        private GetFileResponse GetFile(GetFileRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            var documentBL = DocumentFactory.Create();

            GetFileResponse response = new GetFileResponse();

            // The file is fetched by SiteUrl and FileUrl within the package's context.
            var loFileDocument = documentBL.GetFile(loPkgBE, poRequest.SiteUrl, poRequest.FileUrl);

            // A new DocumentInfo is created so that its Name and Content can be filled from the
            // business object's Nombre and Contenido properties.
            response.Document = new DataContracts.DocumentInfo();

            response.Document.Name = loFileDocument.Nombre;
            response.Document.Content = loFileDocument.Contenido;
           
            return response;
        }
        #endregion
      
        #region ActivityEnd

        /// <summary>
        /// ActivityEnd and ActivityEndSecure differ only in the id used to load the package. Both
        /// pass the request on as an ActivityEndRequest, so the secure request type derives from
        /// it.
        /// </summary>
        private ActivityEndResponse ActivityEnd(ActivityEndRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return this._ActivityEnd(poRequest, loPkgBE);
        }

        private ActivityEndResponse ActivityEndSecure(ActivityEndSecureRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._ActivityEnd(poRequest, loPkgBE);
        }

        /// <summary>
        /// Ends the activity through IInstance and returns the GUID it produces. When at least one
        /// attribute carries an extended value, the transaction's package is also deleted. The
        /// package is deleted by the id that matches the request's runtime type, so the same worker
        /// serves plain, secure and token callers.
        /// </summary>
        private ActivityEndResponse _ActivityEnd(ActivityEndRequest poRequest, PackageBE poPkgBE)
        {
            IInstance loInstanceBL = InstanceFactory.Create();
            // LanguageId is copied from the instance field, so every caller must have set or
            // inherited it before calling this worker.
            loInstanceBL.LanguageId = this.LanguageId;

            ActivityEndResponse loResponse = new ActivityEndResponse();

            // The request's TrxID is passed even for secure and token calls, and the caller's
            // package goes in as the final argument. GUID is the only response field that is set.
            loResponse.GUID = loInstanceBL.ActivityEnd(
                poRequest.TrxID,
                poRequest.TrxIdExt,
                OBPIAttributesTranslator.TranslateDC(poRequest.Attributes),
                poRequest.PngId,
                poRequest.SubProId,
                poRequest.ActId,
                poRequest.InsId,
                poRequest.InsOrigin,
                poRequest.PngInsId,
                poRequest.UserId,
                poRequest.MessagePriority,
                poRequest.AttachmentsDocuments,
                poPkgBE);

            if (poRequest.Attributes != null)
            {
                // With null Attributes, or with no attribute carrying AttrExtValue, the package is
                // kept. One attribute with an extended value is enough to trigger deletion.
                if (poRequest.Attributes.Where(p => p.AttrExtValue != null).Count() > 0)
                {
                    // The as casts give null instead of throwing when the runtime type differs, so
                    // at most one of the two branches below can match.
                    ActivityEndSecureRequest loSecureRequest = poRequest as ActivityEndSecureRequest;
                    ActivityEndTokenRequest loTokenRequest = poRequest as ActivityEndTokenRequest;
                    if (loSecureRequest != null)
                    {
                        PackageCOMFactory.Create(this.LanguageId).PackageDelOne(loSecureRequest.SecureTrxID);
                    }
                    else if (loTokenRequest != null && loTokenRequest.SecureTrxID.HasValue)
                    {
                        PackageCOMFactory.Create(this.LanguageId).PackageDelOne(loTokenRequest.SecureTrxID.Value);
                    }
                    else
                    {
                        PackageCOMFactory.Create(this.LanguageId).PackageDelOne(poRequest.TrxID);
                    }
                }
            }

            return loResponse;
        }

        #endregion

        #region InstanceDelOne

        /// <summary>
        /// The package is loaded by TrxID before the delete, so any exception from PackageGetOne
        /// stops the request before _InstanceDelOne runs.
        /// </summary>
        private InstanceDelOneResponse InstanceDelOne(InstanceDelOneRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);
            
            return this._InstanceDelOne(poRequest);
        }

        private InstanceDelOneResponse InstanceDelOneSecure(InstanceDelOneSecureRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._InstanceDelOne(poRequest);
        }

        /// <summary>
        /// Deletes by InsId alone and returns the business layer's result.
        /// </summary>
        private InstanceDelOneResponse _InstanceDelOne(InstanceDelOneRequest poRequest)
        {
            IInstance loInstanceBL = InstanceFactory.Create();
            loInstanceBL.LanguageId = this.LanguageId;

            InstanceDelOneResponse loResponse = new InstanceDelOneResponse
            {
                Result = loInstanceBL.InstanceDelOne(poRequest.InsId)
            };

            return loResponse;
        }

        #endregion

        #region InstanceLockUnlock

        /// <summary>
        /// InstanceLockUnLock and InstanceLockUnLockSecure differ only in whether TrxID or
        /// SecureTrxID loads the package handed to the worker.
        /// </summary>
        private InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return this._InstanceLockUnLock(poRequest, loPkgBE);
        }

        private InstanceLockUnLockResponse InstanceLockUnLockSecure(InstanceLockUnLockSecureRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._InstanceLockUnLock(poRequest, loPkgBE);
        }

        /// <summary>
        /// The lock direction (Lock), the locking user (UsrLock) and the process, version,
        /// subprocess, activity and instance ids come from the request. OrgId, UoId and PrfId come
        /// from the package, so the package supplies the organisational context.
        /// </summary>
        private InstanceLockUnLockResponse _InstanceLockUnLock(InstanceLockUnLockRequest poRequest, PackageBE poPkgBE)
        {
            IInstance loInstanceBL = InstanceFactory.Create();
            loInstanceBL.LanguageId = this.LanguageId;

            InstanceLockUnLockResponse loResponse = new InstanceLockUnLockResponse
            {
                Result = loInstanceBL.InstanceLockUnLock(poRequest.PngId, poRequest.VersionId, poRequest.SubProId, poRequest.ActId, poRequest.InsId, poRequest.Lock, poRequest.UsrLock, poPkgBE.OrgId, poPkgBE.UoId, poPkgBE.PrfId)
            };

            return loResponse;
        }

        #endregion

        #region InstanceSerie

        /// <summary>
        /// No package is needed here. The filter attributes are translated to InstanceFilter
        /// entities and passed with the delimiter, PngId and VersionId, and the result goes
        /// straight into Result.
        /// </summary>
        private InstanceSeriesGetDelimiterResponse InstanceSeriesGetDelimiter(InstanceSeriesGetDelimiterRequest poRequest)
        {
            InstanceSeriesGetDelimiterResponse loResponse = new InstanceSeriesGetDelimiterResponse();
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            IInstance loInstanceBL = InstanceFactory.Create();
            loInstanceBL.LanguageId = this.LanguageId;

            List<InstanceFilter> filterAttributes = InstanceFilterTranslator.TranslateDCtoBE(poRequest.FilterAttributes);       
            loResponse.Result = loInstanceBL.InstanceSeriesGetDelimiter(filterAttributes, poRequest.Delimiter, poRequest.PngId, poRequest.VersionId);


            return loResponse;
        }

        #endregion

        #region InstanceStateChange

        /// <summary>
        /// Both the plain and secure variants load the package by their id before the change, so a
        /// failing lookup prevents the state change.
        /// </summary>
        private InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return this._InstanceStateChangeOne(poRequest);
        }

        private InstanceStateChangeOneResponse InstanceStateChangeOneSecure(InstanceStateChangeOneSecureRequest poRequest)
        {
            this.LanguageId = this.GetDefaultLanguage(null, null, string.Empty).LanguageId;

            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._InstanceStateChangeOne(poRequest);
        }

        /// <summary>
        /// Every argument comes from the request. The response is returned with no fields set, so a
        /// successful change is signalled only by the absence of an exception.
        /// </summary>
        private InstanceStateChangeOneResponse _InstanceStateChangeOne(InstanceStateChangeOneRequest poRequest)
        {
            IInstance loInstanceBL = InstanceFactory.Create();
            loInstanceBL.LanguageId = this.LanguageId;

            loInstanceBL.InstanceStateChange(poRequest.InsId, poRequest.State, poRequest.OrgId, poRequest.UoId, poRequest.PrfId, poRequest.UsrId);

            InstanceStateChangeOneResponse loResponse = new InstanceStateChangeOneResponse();

            return loResponse;
        }

        #endregion

        #region Attribute

        /// <summary>
        /// The package is cached in MemoryCache.Default for 10 seconds under the bare TrxID string;
        /// for example, TrxID 42 gives the key 42. Repeated attribute reads inside that window skip
        /// PackageGetOne.
        /// </summary>
        private AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest poRequest)
        {
            ObjectCache cache = MemoryCache.Default;
            PackageBE loPkgBE = (PackageBE)cache[poRequest.TrxID.ToString()];
            if (loPkgBE == null)
            {
                loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);
                // AbsoluteExpiration fixes removal at 10 seconds after insertion no matter how
                // often the entry is read. A null package would make Set throw
                // ArgumentNullException.
                cache.Set(poRequest.TrxID.ToString(), loPkgBE, new CacheItemPolicy() { AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(10)) });
            }

            return this._AttributeGetValue(poRequest, loPkgBE);
        }

        private AttributeGetValueResponse AttributeGetValueSecure(AttributeGetValueSecureRequest poRequest)
        {
            ObjectCache cache = MemoryCache.Default;
            // The secure path keys by the SecureTrxID string alone, in the same cache and with the
            // same 10-second policy.
            PackageBE loPkgBE = (PackageBE)cache[poRequest.SecureTrxID.ToString()];

            if (loPkgBE == null)
            {
                loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);
                cache.Set(poRequest.SecureTrxID.ToString(), loPkgBE, new CacheItemPolicy() { AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddSeconds(10)) });
            }

            return this._AttributeGetValue(poRequest, loPkgBE);
        }

        /// <summary>
        /// The transaction id comes from the package (pPackageBE.TrxId) rather than the request, so
        /// plain, secure and token callers all query the id stored on the package they loaded.
        /// </summary>
        private AttributeGetValueResponse _AttributeGetValue(AttributeGetValueRequest poRequest, PackageBE pPackageBE)
        {
            IAttribute loAttributeBL = AttributeFactory.Create();

            AttributeGetValueResponse loResponse = new AttributeGetValueResponse
            {
                AttributeValue = loAttributeBL.AttributeGetValue(pPackageBE.TrxId, poRequest.AtrId, pPackageBE)
            };

            return loResponse;
        }

        /// <summary>
        /// Content-type lookups go straight to PackageGetOne each time, with no cache, using the
        /// current LanguageId.
        /// </summary>
        private AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeRequest poRequest)
        {
            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return this._AttributeGetContentType(poRequest, loPkgBE);
        }

        private AttributeGetContentTypeResponse AttributeGetContentTypeSecure(AttributeGetContentTypeSecureRequest poRequest)
        {
            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._AttributeGetContentType(poRequest, loPkgBE);
        }

        private AttributeGetContentTypeResponse _AttributeGetContentType(AttributeGetContentTypeRequest poRequest, PackageBE pPackageBE)
        {
            IAttribute loAttributeBL = AttributeFactory.Create();

            AttributeGetContentTypeResponse loResponse = new AttributeGetContentTypeResponse
            {
                Result = loAttributeBL.AttributeGetContentType(pPackageBE.TrxId, poRequest.AtrId, pPackageBE)
            };

            return loResponse;
        }

        private AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedRequest poRequest)
        {
            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.TrxID);

            return this._AttributeGetValueExtended(poRequest, loPkgBE);
        }

        private AttributeGetValueExtendedResponse AttributeGetValueExtendedSecure(AttributeGetValueExtendedSecureRequest poRequest)
        {
            PackageBE loPkgBE = PackageCOMFactory.Create(this.LanguageId).PackageGetOne(poRequest.SecureTrxID);

            return this._AttributeGetValueExtended(poRequest, loPkgBE);
        }

        /// <summary>
        /// The extended value is read for AtrId with its data type converted to the business enum,
        /// within the package's transaction.
        /// </summary>
        private AttributeGetValueExtendedResponse _AttributeGetValueExtended(AttributeGetValueExtendedRequest poRequest, PackageBE pPackageBE)
        {
            IAttribute loAttributeBL = AttributeFactory.Create();

            // Converts between the contract enum and AttributeExtValDataType by member name.
            // Enum.Parse throws ArgumentException when the request's member name is not defined in
            // AttributeExtValDataType.
            AttributeExtValDataType extValDataType = (AttributeExtValDataType)Enum.Parse(typeof(AttributeExtValDataType), poRequest.ExtValDataType.ToString());

            AttributeGetValueExtendedResponse loResponse = new AttributeGetValueExtendedResponse
            {
                Result = loAttributeBL.AttributeGetValueExtended(pPackageBE.TrxId, poRequest.AtrId, extValDataType, pPackageBE)
            };

            return loResponse;

        }

        #endregion

        #region ActivityCancel

        /// <summary>
        /// Cancels the activity by unlocking the package's instance (when InsId is above zero),
        /// deleting the package by TrxID, and then returning Result true. Any exception from the
        /// unlock or delete comes out of this worker instead of a false result.
        /// </summary>
        private ActivityCancelResponse ActivityCancel(ActivityCancelRequest poRequest)
        {
            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE = loPkgBL.PackageGetOne(poRequest.TrxID);

            if (loPkgBE.InsId > 0)
            {
                IInstance loInstanceBL = InstanceFactory.Create();
                loInstanceBL.LanguageId = this.LanguageId;
                // The false argument releases the lock, using the user, organisation, unit and
                // profile stored on the package. Unlocking first means a failure here leaves the
                // package undeleted.
                loInstanceBL.InstanceLockUnLock(loPkgBE.PngId, loPkgBE.VersionId, loPkgBE.SubProId, loPkgBE.ActId, loPkgBE.InsId, false, loPkgBE.UsrId, loPkgBE.OrgId,loPkgBE.UoId,loPkgBE.PrfId);
            }

            loPkgBL.PackageDelOne(poRequest.TrxID);

            ActivityCancelResponse response = new ActivityCancelResponse
            {
                Result = true
            };
            return response;
        }

        /// <summary>
        /// Same sequence as ActivityCancel, with SecureTrxID used both to load the package and to
        /// delete it.
        /// </summary>
        private ActivityCancelResponse ActivityCancelSecure(ActivityCancelSecureRequest poRequest)
        {
            PackageBL loPkgBL = PackageCOMFactory.Create(this.LanguageId);
            PackageBE loPkgBE = loPkgBL.PackageGetOne(poRequest.SecureTrxID);

            if (loPkgBE.InsId > 0)
            {
                IInstance loInstanceBL = InstanceFactory.Create();
                loInstanceBL.LanguageId = this.LanguageId;
                loInstanceBL.InstanceLockUnLock(loPkgBE.PngId, loPkgBE.VersionId, loPkgBE.SubProId, loPkgBE.ActId, loPkgBE.InsId, false, loPkgBE.UsrId, loPkgBE.OrgId, loPkgBE.UoId, loPkgBE.PrfId);
            }

            loPkgBL.PackageDelOne(poRequest.SecureTrxID);

            ActivityCancelResponse response = new ActivityCancelResponse
            {
                Result = true
            };

            return response;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Parses an XML package definition and returns the text of the value child of the first
        /// Attribute entry whose first child reads PrfId, or an empty string when none matches.
        /// LoadXml throws XmlException on malformed input.
        /// </summary>
        internal string GetPrfId(string pszXmlPkgDef)
        {
            XmlDocument loXDoc = new XmlDocument();
            loXDoc.LoadXml(pszXmlPkgDef);
      
                 
            // For example,
            // <Attributes><JalrevikAttributes><Attribute><N>PrfId</N><V>7</V></Attribute></JalrevikAttributes></Attributes>
            // returns 7. Child positions count nodes, and whitespace between elements is not kept
            // because PreserveWhitespace keeps its default of false.
            foreach (XmlNode node in loXDoc.SelectNodes("/Attributes/JalrevikAttributes/Attribute"))
            {
                if (node.ChildNodes[0].InnerText == "PrfId")
                {
                    return node.ChildNodes[1].InnerText;
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
