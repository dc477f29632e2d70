/*
 * Message contracts for document operations: uploading by relative URL or by DocumentInfo,
 * listing, fetching, searching, downloading, deleting and moving documents, reading a file and
 * listing sites. Each request but GetSitesRequest derives from RequestBase and overrides
 * GetDescripcion with a short text built from its key fields. Documents travel as DocumentDetails
 * when only metadata is sent and as DocumentInfo when the bytes are included.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

using ServiceInterface.TorvaTra.DataContracts;
using ServiceInterface.TorvaTra.Bases;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    #region UploadDocumentRelativeUrl

    [MessageContract]
    public class UploadDocumentRelativeUrlRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public string FullName { get; set; }

        [MessageBodyMember(Order = 2)]
        public string Title { get; set; }

        [MessageBodyMember(Order = 3)]
        public byte[] Content { get; set; }

        /// <summary>
        /// Nullable, so the service can receive three cases: true, false or not given.
        /// </summary>
        [MessageBodyMember(Order = 4)]
        public bool? Overwrite { get; set; }

        public override string GetDescripcion()
        {
            // Describes the call by the inherited TrxID and SiteUrl only; the file name, title and
            // content bytes stay out of the text.
            return string.Format(@"TrxId: {0}, TargetUrl: {1}",
               TrxID, SiteUrl);
        }
    }
    #endregion

    #region GetDocuments

    [MessageContract]
    public class GetDocumentsRequest : RequestBase
    {
        public override string GetDescripcion()
        {
            // The request has no body members of its own, so the description is built from the
            // inherited TrxID alone.
            return string.Format(@"TrxId:{0}", TrxID.ToString());
        }
    }

    [MessageContract]
    public class GetDocumentsResponse
    {
        [MessageBodyMember(Order = 0)]
        public List<DocumentDetails> DocumentsDetails { get; set; }
    }
    #endregion

    #region GetDocument

    [MessageContract]
    public class GetDocumentRequest : RequestBase
    {
        /// <summary>
        /// The key is passed as a string, so the contract does not check its format;
        /// DocumentDetails returns the same key typed as Guid.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public string DocumentGuid { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("Guid: {0}", DocumentGuid);
        }
    }

    [MessageContract]
    public class GetDocumentResponse
    {
        [MessageBodyMember(Order = 0)]
        public DocumentDetails DocumentDetails { get; set; }
    }
    #endregion

    #region GetFile

    [MessageContract]
    public class GetFileRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public string FileUrl { get; set; }

        public override string GetDescripcion()
        {
            return string.Format(@"SiteUrl: {0} - FileUrl: {1}", SiteUrl, FileUrl);
        }
    }

    [MessageContract]
    public class GetFileResponse
    {
        [MessageBodyMember(Order = 0)]
        public DocumentInfo Document { get; set; }
    }
    #endregion

    #region GetSites

    /// <summary>
    /// Not derived from RequestBase, so it has no GetDescripcion and carries nothing from that
    /// base; LanguageId is its only body part.
    /// </summary>
    [MessageContract]
    public class GetSitesRequest
    {
        [MessageBodyMember(Order = 0)]
        public String LanguageId { get; set; }
    }
    #endregion

    #region DeleteDocument

    [MessageContract]
    public class DeleteDocumentResponse
    {
        [MessageBodyMember(Order = 0)]
        public Boolean Result { get; set; }
    }

    [MessageContract]
    public class DeleteDocumentRequest : RequestBase
    {
        /// <summary>
        /// Carries the document key as a string, like GetDocumentRequest.DocumentGuid, rather than
        /// the Guid type used in DocumentDetails.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public String Guid { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("Guid: {0}", Guid);
        }
    }
    #endregion

    #region MoveFile
    [MessageContract]
    public class MoveFileRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public string SourceUrl { get; set; }

        [MessageBodyMember(Order = 2)]
        public string TargetUrl { get; set; }

        public override string GetDescripcion()
        {
            // SiteUrl "s", SourceUrl "a/x.pdf" and TargetUrl "b/x.pdf" give "SiteUrl: s -
            // SourceUrl: a/x.pdf - TargetUrl: b/x.pdf ", with a trailing space.
            return string.Format(@"SiteUrl: {0} - SourceUrl: {1} - TargetUrl: {2} ",
                                    SiteUrl, SourceUrl, TargetUrl);
        }
    }

    [MessageContract]
    public class MoveFileResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }
    #endregion

    #region SearchDocuments
    [MessageContract]
    public class SearchDocumentsRequest : RequestBase
    {
        [MessageBodyMember(Order = 1)]
        public string SearchFilter { get; set; }

        public override string GetDescripcion()
        {
            return String.Format(@"SearchFilter: {0}", SearchFilter);
        }
    }

    /// <summary>
    /// Boolean reply that shares its name stem with UploadDocumentRequest further down.
    /// </summary>
    [MessageContract]
    public class UploadDocumentResponse
    {
        [MessageBodyMember(Order = 0)]
        public Boolean Result { get; set; }
    }

    [MessageContract]
    public class DownloadDocumentRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string DocumentGuid { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("Guid: {0}", DocumentGuid);
        }
    }

    [MessageContract]
    public class DownloadDocumentResponse
    {
        /// <summary>
        /// DocumentInfo includes the content bytes, so the whole file travels inside this one
        /// reply.
        /// </summary>
        [MessageBodyMember(Order = 0)]
        public DocumentInfo DocumentInfo { get; set; }
    }

    [MessageContract]
    public class GetSitesResponse
    {
        [MessageBodyMember(Order = 0)]
        public List<Site> Sites { get; set; }
    }

    [MessageContract]
    public class SearchDocumentsResponse
    {
        [MessageBodyMember(Order = 0)]
        public List<DocumentDetails> ListDocumentsDetails { get; set; }
    }

    /// <summary>
    /// The file's name, title and bytes come grouped in DocumentInfo while TargetUrl gives the
    /// destination, unlike UploadDocumentRelativeUrlRequest, which sends them as separate body
    /// parts.
    /// </summary>
    [MessageContract]
    public class UploadDocumentRequest : RequestBase
    {
        [MessageBodyMember(Order = 1)]
        public string TargetUrl { get; set; }

        [MessageBodyMember(Order = 2)]
        public DocumentInfo DocumentInfo { get; set; }

        [MessageBodyMember(Order = 3)]
        public bool? Overwrite { get; set; }

        public override string GetDescripcion()
        {
            // Describes the upload by TrxID and TargetUrl only; the DocumentInfo contents stay out
            // of the text.
            return string.Format(@"TrxId: {0}, TargetUrl: {1}",
                  TrxID, TargetUrl);
        }
    }
    #endregion
}
