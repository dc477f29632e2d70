// Client side of the TorvaTra service (130 ServiceInterface.TorvaTra) that Reference.cs declares:
// the proxy class over ITorvaTraService and the message and data contracts. The ones the helper
// fills and reads have their members, shaped as 130 defines them; the others, named only by the
// contract's operations, are declared without members. The endpoint comes from the host's
// configuration ("TorvaTraService.ITorvaTraService").
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace DaltaLio.TorvaTraService
{
    /// <summary>
    /// Each method hands its request unchanged to ClientBase's Channel and returns the reply as it
    /// is. Any fault or communication error from the call reaches the caller unhandled. The class
    /// declares no constructor and no state of its own. Creating, opening and closing the proxy
    /// therefore follow ClientBase's default constructor and its usual lifetime.
    /// </summary>
    internal class TorvaTraServiceClient : ClientBase<ITorvaTraService>, ITorvaTraService
    {
        /// <summary>
        /// The request carries the inherited TrxID plus TargetUrl, DocumentInfo and Overwrite. The
        /// reply is a single bool Result, so the caller learns only whether the upload was
        /// accepted, not any identifier for the stored document.
        /// </summary>
        public UploadDocumentResponse UploadDocument(UploadDocumentRequest request) { return Channel.UploadDocument(request); }
        /// <summary>
        /// This returns the same UploadDocumentResponse type as UploadDocument, so callers read
        /// Result the same way for both. Its request type declares no members, though.
        /// </summary>
        public UploadDocumentResponse UploadDocumentRelativeUrl(UploadDocumentRelativeUrlRequest request) { return Channel.UploadDocumentRelativeUrl(request); }
        /// <summary>
        /// DownloadDocumentRequest names the document by a string DocumentGuid. The bytes come back
        /// inside DocumentInfo.Content.
        /// </summary>
        public DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest request) { return Channel.DownloadDocument(request); }
        /// <summary>
        /// Deletion is addressed by the string Guid of DeleteDocumentRequest. The reply's bool
        /// Result is the only outcome the caller gets.
        /// </summary>
        public DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request) { return Channel.DeleteDocument(request); }
        /// <summary>
        /// The reply's list is exposed as ListDocumentsDetails, not DocumentsDetails as in
        /// GetDocuments, so code reading both must use the two property names.
        /// </summary>
        public SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest request) { return Channel.SearchDocuments(request); }
        public GetDocumentResponse GetDocument(GetDocumentRequest request) { return Channel.GetDocument(request); }
        public GetDocumentsResponse GetDocuments(GetDocumentsRequest request) { return Channel.GetDocuments(request); }
        /// <summary>
        /// GetSitesRequest does not derive from RequestBase, so this call is the one among the
        /// member-bearing requests that sends no TrxID.
        /// </summary>
        public GetSitesResponse GetSites(GetSitesRequest request) { return Channel.GetSites(request); }
        public AddSiteResponse AddSite(AddSiteRequest request) { return Channel.AddSite(request); }
        public AddDocumentLibraryResponse AddDocumentLibrary(AddDocumentLibraryRequest request) { return Channel.AddDocumentLibrary(request); }
        public AddFoldersResponse AddFolders(AddFoldersRequest request) { return Channel.AddFolders(request); }
        public MoveFileResponse MoveFile(MoveFileRequest request) { return Channel.MoveFile(request); }
        /// <summary>
        /// CopyFile reuses MoveFileRequest and MoveFileResponse, so a copy and a move are built
        /// from the same request type. The two differ only in which channel operation is invoked.
        /// </summary>
        public MoveFileResponse CopyFile(MoveFileRequest request) { return Channel.CopyFile(request); }
        public GetFileResponse GetFile(GetFileRequest request) { return Channel.GetFile(request); }
        public ActivityEndResponse ActivityEnd(ActivityEndRequest request) { return Channel.ActivityEnd(request); }
        /// <summary>
        /// Every *Secure method in this class returns the same response type as its plain
        /// counterpart. A caller can therefore handle both replies with one code path; only the
        /// request type passed in differs.
        /// </summary>
        public ActivityEndResponse ActivityEndSecure(ActivityEndSecureRequest request) { return Channel.ActivityEndSecure(request); }
        public ActivityCancelResponse ActivityCancel(ActivityCancelRequest request) { return Channel.ActivityCancel(request); }
        public ActivityCancelResponse ActivityCancelSecure(ActivityCancelSecureRequest request) { return Channel.ActivityCancelSecure(request); }
        public InstanceDelOneResponse InstanceDelOne(InstanceDelOneRequest request) { return Channel.InstanceDelOne(request); }
        public InstanceDelOneResponse InstanceDelOneSecure(InstanceDelOneSecureRequest request) { return Channel.InstanceDelOneSecure(request); }
        public InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest request) { return Channel.InstanceLockUnLock(request); }
        public InstanceLockUnLockResponse InstanceLockUnLockSecure(InstanceLockUnLockSecureRequest request) { return Channel.InstanceLockUnLockSecure(request); }
        public InstanceSeriesGetDelimiterResponse InstanceSeriesGetDelimiter(InstanceSeriesGetDelimiterRequest request) { return Channel.InstanceSeriesGetDelimiter(request); }
        public InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneRequest request) { return Channel.InstanceStateChangeOne(request); }
        public InstanceStateChangeOneResponse InstanceStateChangeOneSecure(InstanceStateChangeOneSecureRequest request) { return Channel.InstanceStateChangeOneSecure(request); }
        public AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest request) { return Channel.AttributeGetValue(request); }
        public AttributeGetValueResponse AttributeGetValueSecure(AttributeGetValueSecureRequest request) { return Channel.AttributeGetValueSecure(request); }
        public AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeRequest request) { return Channel.AttributeGetContentType(request); }
        public AttributeGetContentTypeResponse AttributeGetContentTypeSecure(AttributeGetContentTypeSecureRequest request) { return Channel.AttributeGetContentTypeSecure(request); }
        public AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedRequest request) { return Channel.AttributeGetValueExtended(request); }
        public AttributeGetValueExtendedResponse AttributeGetValueExtendedSecure(AttributeGetValueExtendedSecureRequest request) { return Channel.AttributeGetValueExtendedSecure(request); }
        public ValidateSessionResponse ValidateSession(ValidateSessionRequest request) { return Channel.ValidateSession(request); }
    }

    /// <summary>
    /// Being abstract, this is never sent alone. The six document requests that derive from it
    /// (UploadDocument, DownloadDocument, DeleteDocument, SearchDocuments, GetDocument,
    /// GetDocuments) each carry TrxID in their body next to their own members.
    /// </summary>
    [MessageContract]
    internal abstract class RequestBase
    {
        /// <summary>
        /// TrxID is a non-nullable long, so it is always written to the body, as 0 when the caller
        /// never sets it.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public long TrxID { get; set; }
    }

    [MessageContract]
    internal class UploadDocumentRequest : RequestBase
    {
        /// <summary>
        /// Order values set the sequence of body elements. Changing an Order, or a property name
        /// (which is the default element name), changes the message the service receives.
        /// </summary>
        [MessageBodyMember(Order = 1)] public string TargetUrl { get; set; }
        [MessageBodyMember(Order = 2)] public DocumentInfo DocumentInfo { get; set; }
        /// <summary>
        /// Nullable, so the caller can leave overwrite unset, which is distinct from sending an
        /// explicit false.
        /// </summary>
        [MessageBodyMember(Order = 3)] public bool? Overwrite { get; set; }
    }

    [MessageContract]
    internal class UploadDocumentResponse
    {
        [MessageBodyMember(Order = 0)] public bool Result { get; set; }
    }

    [MessageContract]
    internal class DownloadDocumentRequest : RequestBase
    {
        /// <summary>
        /// DocumentGuid is a string, while DocumentDetails.Guid is a System.Guid. A Guid taken from
        /// a search or GetDocument result has to be turned into text (for example with ToString)
        /// before it goes here.
        /// </summary>
        [MessageBodyMember(Order = 0)] public string DocumentGuid { get; set; }
    }

    [MessageContract]
    internal class DownloadDocumentResponse
    {
        [MessageBodyMember(Order = 0)] public DocumentInfo DocumentInfo { get; set; }
    }

    [MessageContract]
    internal class DeleteDocumentRequest : RequestBase
    {
        /// <summary>
        /// This is a string, like DocumentGuid in the download and get requests, but here it is
        /// named Guid.
        /// </summary>
        [MessageBodyMember(Order = 1)] public string Guid { get; set; }
    }

    [MessageContract]
    internal class DeleteDocumentResponse
    {
        [MessageBodyMember(Order = 0)] public bool Result { get; set; }
    }

    [MessageContract]
    internal class SearchDocumentsRequest : RequestBase
    {
        /// <summary>
        /// The filter text is passed through unchanged; this client gives it no format of its own.
        /// </summary>
        [MessageBodyMember(Order = 1)] public string SearchFilter { get; set; }
    }

    [MessageContract]
    internal class SearchDocumentsResponse
    {
        /// <summary>
        /// The list comes back as whatever the reply holds. Callers should be ready for null as
        /// well as for an empty list.
        /// </summary>
        [MessageBodyMember(Order = 0)] public List<DocumentDetails> ListDocumentsDetails { get; set; }
    }

    [MessageContract]
    internal class GetDocumentRequest : RequestBase
    {
        [MessageBodyMember(Order = 1)] public string DocumentGuid { get; set; }
    }

    [MessageContract]
    internal class GetDocumentResponse
    {
        /// <summary>
        /// A single DocumentDetails, so name, title, type, size and Guid for one document; content
        /// bytes are not included.
        /// </summary>
        [MessageBodyMember(Order = 0)] public DocumentDetails DocumentDetails { get; set; }
    }

    /// <summary>
    /// There are no members of its own, so the body carries only the inherited TrxID.
    /// </summary>
    [MessageContract]
    internal class GetDocumentsRequest : RequestBase
    {
    }

    [MessageContract]
    internal class GetDocumentsResponse
    {
        [MessageBodyMember(Order = 0)] public List<DocumentDetails> DocumentsDetails { get; set; }
    }

    [MessageContract]
    internal class GetSitesRequest
    {
        /// <summary>
        /// LanguageId is the only body member. There is no TrxID, because this class does not
        /// derive from RequestBase.
        /// </summary>
        [MessageBodyMember(Order = 0)] public string LanguageId { get; set; }
    }

    [MessageContract]
    internal class GetSitesResponse
    {
        /// <summary>
        /// Only the top-level sites are here; each Site holds its child sites and libraries, so the
        /// whole tree arrives in one reply.
        /// </summary>
        [MessageBodyMember(Order = 0)] public List<Site> Sites { get; set; }
    }

    /// <summary>
    /// The data contract namespace must match the service's for these elements to be read. With a
    /// different namespace the members would not map and would stay at their defaults.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentInfo
    {
        [DataMember(Order = 1)] public string Name { get; set; }
        /// <summary>
        /// The whole document travels in memory as one byte array, written as base64 text by the
        /// data contract serializer, so large files grow the message accordingly.
        /// </summary>
        [DataMember(Order = 2)] public byte[] Content { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentDetails
    {
        /// <summary>
        /// The member Order values run 0 to 4 here, whereas DocumentInfo starts at 1. Each type's
        /// order must match the service's definition of that type.
        /// </summary>
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Title { get; set; }
        [DataMember(Order = 2)] public string Type { get; set; }
        /// <summary>
        /// Size is a long, so values above the Int32 range are held as they arrive.
        /// </summary>
        [DataMember(Order = 3)] public long Size { get; set; }
        /// <summary>
        /// This is a real System.Guid, unlike the string Guid members of the requests.
        /// </summary>
        [DataMember(Order = 4)] public Guid Guid { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class Site
    {
        [DataMember(Order = 0)] public string Title { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        /// <summary>
        /// DocumentLibraries precedes Sites in this type's member order.
        /// </summary>
        [DataMember(Order = 2)] public List<DocumentLibrary> DocumentLibraries { get; set; }
        /// <summary>
        /// Site is recursive through Sites, so walking the hierarchy needs recursion or a stack.
        /// Any level may come back null.
        /// </summary>
        [DataMember(Order = 3)] public List<Site> Sites { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentLibrary
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        [DataMember(Order = 2)] public string Url { get; set; }
        /// <summary>
        /// Each library owns its top folders, and folders nest further through Folder.Folders.
        /// </summary>
        [DataMember(Order = 3)] public List<Folder> Folders { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class Folder
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Url { get; set; }
        /// <summary>
        /// Folder is recursive in the same way as Site. A leaf folder may carry a null or empty
        /// list.
        /// </summary>
        [DataMember(Order = 2)] public List<Folder> Folders { get; set; }
    }

    /// <summary>
    /// These data contracts have no members, so any content the service sends for them is not
    /// mapped onto a property.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")] internal class Attribute { }
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")] internal class AttributeExtendedValue { }
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")] internal class InstanceFilter { }

    /// <summary>
    /// These message contracts declare no body members, so requests built from them send no content
    /// of their own and replies expose nothing to read.
    /// </summary>
    [MessageContract] internal class ActivityCancelRequest { }
    [MessageContract] internal class ActivityCancelResponse { }
    [MessageContract] internal class ActivityCancelSecureRequest { }
    [MessageContract] internal class ActivityCancelTokenRequest { }
    [MessageContract] internal class ActivityEndRequest { }
    [MessageContract] internal class ActivityEndResponse { }
    [MessageContract] internal class ActivityEndSecureRequest { }
    [MessageContract] internal class ActivityEndTokenRequest { }
    [MessageContract] internal class AddDocumentLibraryRequest { }
    [MessageContract] internal class AddDocumentLibraryResponse { }
    [MessageContract] internal class AddFoldersRequest { }
    [MessageContract] internal class AddFoldersResponse { }
    [MessageContract] internal class AddSiteRequest { }
    [MessageContract] internal class AddSiteResponse { }
    [MessageContract] internal class AttributeGetContentTypeRequest { }
    [MessageContract] internal class AttributeGetContentTypeResponse { }
    [MessageContract] internal class AttributeGetContentTypeSecureRequest { }
    [MessageContract] internal class AttributeGetContentTypeTokenRequest { }
    [MessageContract] internal class AttributeGetValueExtendedRequest { }
    [MessageContract] internal class AttributeGetValueExtendedResponse { }
    [MessageContract] internal class AttributeGetValueExtendedSecureRequest { }
    [MessageContract] internal class AttributeGetValueExtendedTokenRequest { }
    [MessageContract] internal class AttributeGetValueRequest { }
    [MessageContract] internal class AttributeGetValueResponse { }
    [MessageContract] internal class AttributeGetValueSecureRequest { }
    [MessageContract] internal class AttributeGetValueTokenRequest { }
    [MessageContract] internal class GetFileRequest { }
    [MessageContract] internal class GetFileResponse { }
    [MessageContract] internal class InstanceDelOneRequest { }
    [MessageContract] internal class InstanceDelOneResponse { }
    [MessageContract] internal class InstanceDelOneSecureRequest { }
    [MessageContract] internal class InstanceDelOneTokenRequest { }
    [MessageContract] internal class InstanceLockUnLockRequest { }
    [MessageContract] internal class InstanceLockUnLockResponse { }
    [MessageContract] internal class InstanceLockUnLockSecureRequest { }
    [MessageContract] internal class InstanceLockUnLockTokenRequest { }
    [MessageContract] internal class InstanceSeriesGetDelimiterRequest { }
    [MessageContract] internal class InstanceSeriesGetDelimiterResponse { }
    [MessageContract] internal class InstanceStateChangeOneRequest { }
    [MessageContract] internal class InstanceStateChangeOneResponse { }
    [MessageContract] internal class InstanceStateChangeOneSecureRequest { }
    [MessageContract] internal class InstanceStateChangeOneTokenRequest { }
    [MessageContract] internal class MoveFileRequest { }
    [MessageContract] internal class MoveFileResponse { }
    [MessageContract] internal class UploadDocumentRelativeUrlRequest { }
    [MessageContract] internal class ValidateSessionRequest { }
    [MessageContract] internal class ValidateSessionResponse { }
}
