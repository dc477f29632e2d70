// Client side of the TorvaTra document service (130 ServiceInterface.TorvaTra) for the seven
// operations ITorvaTraService.Designer.cs declares: the proxy class and the message and data
// contracts the helper fills and reads, shaped as 130 defines them. The endpoint comes from the
// host's configuration ("TorvaTraService.ITorvaTraService").
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace TelleTix.TorvaTraService
{
    /// <summary>
    /// The channel is built from the endpoint configured for ITorvaTraService. Each method forwards
    /// its request unchanged and returns the service's response; closing or aborting the client is
    /// left to the caller.
    /// </summary>
    internal class TorvaTraServiceClient : ClientBase<ITorvaTraService>, ITorvaTraService
    {
        /// <summary>
        /// Every method has the same shape, so a new operation needs its contract member on
        /// ITorvaTraService, a request and response pair below, and a forwarder here.
        /// </summary>
        public UploadDocumentResponse UploadDocument(UploadDocumentRequest request) { return Channel.UploadDocument(request); }
        public DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest request) { return Channel.DownloadDocument(request); }
        public DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request) { return Channel.DeleteDocument(request); }
        public SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest request) { return Channel.SearchDocuments(request); }
        public GetDocumentResponse GetDocument(GetDocumentRequest request) { return Channel.GetDocument(request); }
        public GetDocumentsResponse GetDocuments(GetDocumentsRequest request) { return Channel.GetDocuments(request); }
        public GetSitesResponse GetSites(GetSitesRequest request) { return Channel.GetSites(request); }
    }

    /// <summary>
    /// The shared base puts the transaction id first in every request body that derives from it.
    /// </summary>
    [MessageContract]
    internal abstract class RequestBase
    {
        /// <summary>
        /// The derived requests number their own members from 1 so that their fields follow this
        /// one.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public long TrxID { get; set; }
    }

    [MessageContract]
    internal class UploadDocumentRequest : RequestBase
    {
        [MessageBodyMember(Order = 1)] public string TargetUrl { get; set; }
        [MessageBodyMember(Order = 2)] public DocumentInfo DocumentInfo { get; set; }
        /// <summary>
        /// A nullable flag lets the caller send no overwrite value at all instead of forcing true
        /// or false.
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
        /// This member is also given Order 0, the same as the inherited TrxID.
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
        /// This request names its identifier Guid, where the download and get requests use
        /// DocumentGuid; the element name must match the service's.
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
        [MessageBodyMember(Order = 1)] public string SearchFilter { get; set; }
    }

    [MessageContract]
    internal class SearchDocumentsResponse
    {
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
        [MessageBodyMember(Order = 0)] public DocumentDetails DocumentDetails { get; set; }
    }

    /// <summary>
    /// Carries only the inherited transaction id.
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

    // 130 serves GetSites() without parameters: its request body is the operation's empty wrapper
    [MessageContract(WrapperName = "GetSites")]
    internal class GetSitesRequest
    {
    }

    [MessageContract]
    internal class GetSitesResponse
    {
        /// <summary>
        /// Each Site can hold child Sites and document libraries, so the response is a tree rather
        /// than a flat list.
        /// </summary>
        [MessageBodyMember(Order = 0)] public List<Site> Sites { get; set; }
    }

    /// <summary>
    /// The namespace must match the service's data contracts, or the members deserialize as empty.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentInfo
    {
        [DataMember(Order = 1)] public string Name { get; set; }
        [DataMember(Order = 2)] public byte[] Content { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentDetails
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Title { get; set; }
        [DataMember(Order = 2)] public string Type { get; set; }
        [DataMember(Order = 3)] public long Size { get; set; }
        /// <summary>
        /// Sent as a typed System.Guid here, while the download, get and delete requests pass the
        /// document's id as a string.
        /// </summary>
        [DataMember(Order = 4)] public Guid Guid { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class Site
    {
        [DataMember(Order = 0)] public string Title { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        [DataMember(Order = 2)] public List<DocumentLibrary> DocumentLibraries { get; set; }
        [DataMember(Order = 3)] public List<Site> Sites { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class DocumentLibrary
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Description { get; set; }
        [DataMember(Order = 2)] public string Url { get; set; }
        /// <summary>
        /// Folders nest without limit through Folder.Folders, so consumers walk this structure
        /// recursively.
        /// </summary>
        [DataMember(Order = 3)] public List<Folder> Folders { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContracts")]
    internal class Folder
    {
        [DataMember(Order = 0)] public string Name { get; set; }
        [DataMember(Order = 1)] public string Url { get; set; }
        [DataMember(Order = 2)] public List<Folder> Folders { get; set; }
    }
}
