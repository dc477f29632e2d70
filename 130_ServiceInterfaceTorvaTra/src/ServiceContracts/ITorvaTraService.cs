using System.ServiceModel;

using ServiceInterface.TorvaTra.MessageContracts;

namespace ServiceInterface.TorvaTra.ServiceContracts
{
    [ServiceContract]
    public interface ITorvaTraService
    { 
        #region Administrative Services
        /// <summary>
        /// Uploads a file to a document library specified in the settings for the component.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the content, file name and an optional folder path.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        UploadDocumentResponse UploadDocument(UploadDocumentRequest poRequest);


        /// <summary>
        /// Uploads a file to a document library specified in the settings for the component.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the content, file name and an optional folder path.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        UploadDocumentResponse UploadDocumentRelativeUrl(UploadDocumentRelativeUrlRequest poRequest);

        /// <summary>
        /// Downloads a file from a document library specified in the settings for the component.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the search.</param>
        /// <returns>Generic compliance response with a list of documents.</returns>
        [OperationContract]
        DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest poRequest);

        /// <summary>
        /// Deletes a file from a document library specified in the settings for the component.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the search.</param>
        /// <returns>Generic compliance response with a list of documents.</returns>
        [OperationContract]
        DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest poRequest);

        /// <summary>
        /// Search a list of documents in the corresponding Sharepoint's library.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the search.</param>
        /// <returns>Generic compliance response with a list of documents.</returns>
        [OperationContract]
        SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest poRequest);

        /// <summary>
        /// Search a list of documents in the corresponding Sharepoint's library, specified according to delimiter properties.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the search.</param>
        /// <returns>Generic compliance response with a list of documents.</returns>
        [OperationContract]
        GetDocumentResponse GetDocument(GetDocumentRequest poRequest);

        /// <summary>
        /// Search a list of documents in the corresponding Sharepoint's library, specified according to delimiter properties.
        /// </summary>
        /// <param name="poRequest">Payload containing the data of the search.</param>
        /// <returns>Generic compliance response with a list of documents.</returns>
        [OperationContract]
        GetDocumentsResponse GetDocuments(GetDocumentsRequest poRequest);

        /// <summary>
        /// Gets the site and its sub-sites.
        /// </summary>
        /// <returns>Generic compliance response with the result of the call.</returns>
        [OperationContract]
        GetSitesResponse GetSites();

        /// <summary>
        /// Adds a new site.
        /// </summary>
        /// <param name="poRequest">Payload containing the data for the site creation.</param>
        /// <returns>Generic compliance response with the result of the call.</returns>
        [OperationContract]
        AddSiteResponse AddSite(AddSiteRequest poRequest);

        /// <summary>
        /// Adds a new document library.
        /// </summary>
        /// <param name="poRequest">Payload containing the data for the document library creation.</param>
        /// <returns>Generic compliance response with the result of the call.</returns>
        [OperationContract]
        AddDocumentLibraryResponse AddDocumentLibrary(AddDocumentLibraryRequest poRequest);

        /// <summary>
        /// Adds a hierarchy of folders in a Sharepoint's library, without including the library itself.
        /// </summary>
        /// <param name="poRequest">Payload containing the data for the folder(s) creation.</param>
        /// <returns>Generic compliance response with the result of the call.</returns>
        [OperationContract]
        AddFoldersResponse AddFolders(AddFoldersRequest poRequest);

        /// <summary>
        /// Moves a file from a location to another.
        /// </summary>
        /// <param name="poRequest">Payload containing the source and destination locations.</param>
        /// <returns>Generic compliance response with the result of the move.</returns>
        [OperationContract]
        MoveFileResponse MoveFile(MoveFileRequest poRequest);

        /// <summary>
        /// Copies a file from a location to another.
        /// </summary>
        /// <param name="poRequest">Payload containing the source and destination locations.</param>
        /// <returns>Generic compliance response with the result of the copy.</returns>
        [OperationContract]
        MoveFileResponse CopyFile(MoveFileRequest poRequest);

        /// <summary>
        /// Gets the descriptor of the file provided in the request.
        /// </summary>
        /// <param name="poRequest">Payload containing the source.</param>
        /// <returns>Generic compliance response with the result of the file descriptors.</returns>
        [OperationContract]
        GetFileResponse GetFile(GetFileRequest poRequest);

        /// <summary>
        /// Ends an activity.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to end the activity.</param>
        /// <returns>Generic response object.</returns>
        [OperationContract]
        ActivityEndResponse ActivityEnd(ActivityEndRequest poRequest);

        /// <summary>
        /// Ends an activity, securely, using a token.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to end the activity.</param>
        [OperationContract]
        ActivityEndResponse ActivityEndSecure(ActivityEndSecureRequest poRequest);


        /// <summary>
        /// Cancels an activity.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to Cancel the activity.</param>
        /// <returns>Generic response object.</returns>
        [OperationContract]
        ActivityCancelResponse ActivityCancel(ActivityCancelRequest poRequest);

        /// <summary>
        /// Cancels an activity, securely, using a token.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to Cancel the activity.</param>
        [OperationContract]
        ActivityCancelResponse ActivityCancelSecure(ActivityCancelSecureRequest poRequest);

        /// <summary>
        /// Deletes 1 activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to delete the activity.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        InstanceDelOneResponse InstanceDelOne(InstanceDelOneRequest poRequest);

        /// <summary>
        /// Deletes 1 activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to delete the activity.</param>
        [OperationContract]
        InstanceDelOneResponse InstanceDelOneSecure(InstanceDelOneSecureRequest poRequest);

        /// <summary>
        /// Locks or unlocks a record.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to lock or unlock the record.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest poRequest);

        /// <summary>
        /// Locks or unlocks a record.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to lock or unlock the record.</param>
        [OperationContract]
        InstanceLockUnLockResponse InstanceLockUnLockSecure(InstanceLockUnLockSecureRequest poRequest);

        /// <summary>
        /// Gets the series delimiter of an instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to get the delimiter.</param>
        /// <returns>Returns the instance's delimiter.</returns>
        [OperationContract]
        InstanceSeriesGetDelimiterResponse InstanceSeriesGetDelimiter(InstanceSeriesGetDelimiterRequest poRequest);

        /// <summary>
        /// Changes the state of 1 activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to changes the state of the activity.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneRequest poRequest);

        /// <summary>
        /// Changes the state of 1 one activity instance.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to changes the state of the activity.</param>
        [OperationContract]
        InstanceStateChangeOneResponse InstanceStateChangeOneSecure(InstanceStateChangeOneSecureRequest poRequest);

        /// <summary>
        /// Gets the value of an Attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest poRequest);

        /// <summary>
        /// Gets the value of an Attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        [OperationContract]
        AttributeGetValueResponse AttributeGetValueSecure(AttributeGetValueSecureRequest poRequest);

        /// <summary>
        /// Gets the content-type of a file attachment.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the content-type.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeRequest poRequest);

        /// <summary>
        /// Gets the content-type of a file attachment.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the content-type.</param>
        [OperationContract]
        AttributeGetContentTypeResponse AttributeGetContentTypeSecure(AttributeGetContentTypeSecureRequest poRequest);

        /// <summary>
        /// Gets the value of an extended attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        /// <returns>Generic compliance response.</returns>
        [OperationContract]
        AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedRequest poRequest);

        /// <summary>
        /// Gets the value of an extended attribute.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to query the value.</param>
        [OperationContract]
        AttributeGetValueExtendedResponse AttributeGetValueExtendedSecure(AttributeGetValueExtendedSecureRequest poRequest);

        /// <summary>
        /// Validates a session.
        /// </summary>
        /// <param name="poRequest">Payload containing the parameters to validate the session.</param>
        [OperationContract]
        ValidateSessionResponse ValidateSession(ValidateSessionRequest poRequest);

        #endregion
    }
}
