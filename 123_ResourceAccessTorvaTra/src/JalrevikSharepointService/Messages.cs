// The part of the generated client of the document service (IJalrevikSharePointService) that the
// first commit lost: its data contracts and request/response messages, with the members the DAC sets
// and reads.
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ResourceAccess.TorvaTra.JalrevikSharepointService
{
    /// <summary>
    /// Name and Namespace are fixed explicitly, so the XML names stay the same if the class is
    /// renamed. This namespace differs from the ServiceInterface.TorvaTra.DataContracts one used by
    /// the TorvaTra service's types.
    /// </summary>
    [DataContract(Name = "DocumentSearch", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.DataContracts")]
    public class DocumentSearch
    {
        /// <summary>
        /// Guid and RequestUrl form the same pair that opens the download, delete and get requests.
        /// A list of these in GetDocumentsRequest.DocumentsToSearch asks for several documents in
        /// one call.
        /// </summary>
        [DataMember(Order = 0)] public System.Guid Guid { get; set; }
        [DataMember(Order = 1)] public string RequestUrl { get; set; }
    }

    [DataContract(Name = "Site", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.DataContracts")]
    public class Site
    {
        [DataMember(Order = 0)] public string Title { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        /// <summary>
        /// Here Sites comes before DocumentLibraries in member order, the reverse of the TorvaTra
        /// service's Site. The two types are therefore not interchangeable on the wire.
        /// </summary>
        [DataMember(Order = 2)] public System.Collections.Generic.List<Site> Sites { get; set; }
        [DataMember(Order = 3)] public System.Collections.Generic.List<DocumentLibrary> DocumentLibraries { get; set; }
    }

    [DataContract(Name = "DocumentLibrary", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.DataContracts")]
    public class DocumentLibrary
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        [DataMember(Order = 2)] public string Url { get; set; }
        /// <summary>
        /// Libraries own their top-level folders, which nest further through Folder.Folders.
        /// </summary>
        [DataMember(Order = 3)] public System.Collections.Generic.List<Folder> Folders { get; set; }
    }

    [DataContract(Name = "Folder", Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.DataContracts")]
    public class Folder
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Url { get; set; }
        /// <summary>
        /// Folder is recursive, so a full traversal has to descend until Folders is null or empty.
        /// </summary>
        [DataMember(Order = 2)] public System.Collections.Generic.List<Folder> Folders { get; set; }
    }

    /// <summary>
    /// No WrapperName is given, so the wrapper element takes the class name; renaming the class
    /// changes what the service receives. Each body member also sets its own namespace, which must
    /// stay in step with the wrapper's.
    /// </summary>
    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class UploadDocumentRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string DestinationUrl { get; set; }
        /// <summary>
        /// The file travels as one byte array, written as base64 in the message body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public byte[] Document { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string DocumentFullName { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)] public string DocumentTitle { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)] public string LanguageId { get; set; }
        /// <summary>
        /// Nullable, so overwrite can be left unset rather than forced to false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 5)] public bool? Overwrite { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class UploadDocumentResponse
    {
        /// <summary>
        /// The reply returns a System.Guid, the same type that the download, delete and get
        /// requests take as Guid.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Guid Guid { get; set; }
    }

    /// <summary>
    /// This has the same three members, in the same order, as DeleteDocumentRequest and
    /// GetDocumentRequest, so one lookup key can fill any of them.
    /// </summary>
    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class DownloadDocumentRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Guid Guid { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string RequestUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class DownloadDocumentResponse
    {
        /// <summary>
        /// The reply wraps a Document, the same type GetFileResponse returns, so both replies can
        /// be handled alike.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public Document Document { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class DeleteDocumentRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Guid Guid { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string RequestUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string LanguageId { get; set; }
    }

    /// <summary>
    /// There are no body members, so a delete reply tells the caller nothing beyond the call
    /// completing.
    /// </summary>
    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class DeleteDocumentResponse
    {
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetDocumentRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Guid Guid { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string RequestUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetDocumentResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public DocumentDetails DocumentDetails { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetDocumentsRequest
    {
        /// <summary>
        /// LanguageId sits at Order 0 here. In every other request in this file it is the last body
        /// member.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string LanguageId { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public System.Collections.Generic.List<DocumentSearch> DocumentsToSearch { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetDocumentsResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Collections.Generic.List<DocumentDetails> DocumentsDetails { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetSitesRequest
    {
        /// <summary>
        /// GetSites starts from a web application URL rather than the RootUrl that the add, move
        /// and file requests use.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string WebApplicationUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetSitesResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Collections.Generic.List<Site> Sites { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class SearchDocumentsRequest
    {
        /// <summary>
        /// The query text goes out unchanged, scoped by RequestSiteUrl.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string Query { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string RequestSiteUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class SearchDocumentsResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public System.Collections.Generic.List<DocumentDetails> DocumentsDetails { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddSiteRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string RootUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string Title { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string SiteUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)] public string LanguageId { get; set; }
    }

    /// <summary>
    /// There are no body members, so adding a site returns nothing to read.
    /// </summary>
    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddSiteResponse
    {
    }

    /// <summary>
    /// The class name, and so the wrapper element name, is AddDocLibraryRequest. It must keep the
    /// name the service expects for this operation.
    /// </summary>
    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddDocLibraryRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string RootUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string Title { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string Url { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)] public string Description { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddDocLibraryResponse
    {
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddFoldersRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string RootUrl { get; set; }
        /// <summary>
        /// This property is named List and is a string. It does not hide List&lt;T&gt; here,
        /// because the generic type is always written with its full namespace in this file.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string List { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string Path { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class AddFoldersResponse
    {
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class MoveFileRequest
    {
        /// <summary>
        /// RootUrl comes first, then SourceUrl and TargetUrl. Swapping the two URL values would
        /// move the file in the opposite direction.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string RootUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string SourceUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string TargetUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class MoveFileResponse
    {
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string RootUrl { get; set; }
        /// <summary>
        /// The file is addressed by URL under RootUrl, not by Guid as the document requests are.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string FileUrl { get; set; }
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string LanguageId { get; set; }
    }

    [MessageContract(IsWrapped = true, WrapperNamespace = "http://tempuri.org/")]
    public class GetFileResponse
    {
        /// <summary>
        /// Document is the same type DownloadDocumentResponse returns, so file and document
        /// downloads can be read by the same code.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public Document Document { get; set; }
    }
}
