namespace DaltaLio.TorvaTraService {
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Defines the DataType of AttributeExtendedValue
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeExtValDataType", Namespace="http://schemas.datacontract.org/2004/07/ServiceInterface.TorvaTra.DataContr" +
        "acts")]
    internal enum AttributeExtValDataType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Binary = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Long = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integer = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Double = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DateTime = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Boolean = 6,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessagePriority", Namespace="http://schemas.datacontract.org/2004/07/System.Messaging")]
    internal enum MessagePriority {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Lowest = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VeryLow = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Low = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AboveNormal = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        High = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VeryHigh = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Highest = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TorvaTraService.ITorvaTraService")]
    internal interface ITorvaTraService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/UploadDocument", ReplyAction="http://tempuri.org/ITorvaTraService/UploadDocumentResponse")]
        UploadDocumentResponse UploadDocument(UploadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/UploadDocumentRelativeUrl", ReplyAction="http://tempuri.org/ITorvaTraService/UploadDocumentRelativeUrlResponse")]
        UploadDocumentResponse UploadDocumentRelativeUrl(UploadDocumentRelativeUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/DownloadDocument", ReplyAction="http://tempuri.org/ITorvaTraService/DownloadDocumentResponse")]
        DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/DeleteDocument", ReplyAction="http://tempuri.org/ITorvaTraService/DeleteDocumentResponse")]
        DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/SearchDocuments", ReplyAction="http://tempuri.org/ITorvaTraService/SearchDocumentsResponse")]
        SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetDocument", ReplyAction="http://tempuri.org/ITorvaTraService/GetDocumentResponse")]
        GetDocumentResponse GetDocument(GetDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetDocuments", ReplyAction="http://tempuri.org/ITorvaTraService/GetDocumentsResponse")]
        GetDocumentsResponse GetDocuments(GetDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetSites", ReplyAction="http://tempuri.org/ITorvaTraService/GetSitesResponse")]
        GetSitesResponse GetSites(GetSitesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AddSite", ReplyAction="http://tempuri.org/ITorvaTraService/AddSiteResponse")]
        AddSiteResponse AddSite(AddSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AddDocumentLibrary", ReplyAction="http://tempuri.org/ITorvaTraService/AddDocumentLibraryResponse")]
        AddDocumentLibraryResponse AddDocumentLibrary(AddDocumentLibraryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AddFolders", ReplyAction="http://tempuri.org/ITorvaTraService/AddFoldersResponse")]
        AddFoldersResponse AddFolders(AddFoldersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/MoveFile", ReplyAction="http://tempuri.org/ITorvaTraService/MoveFileResponse")]
        MoveFileResponse MoveFile(MoveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/CopyFile", ReplyAction="http://tempuri.org/ITorvaTraService/CopyFileResponse")]
        MoveFileResponse CopyFile(MoveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetFile", ReplyAction="http://tempuri.org/ITorvaTraService/GetFileResponse")]
        GetFileResponse GetFile(GetFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/ActivityEnd", ReplyAction="http://tempuri.org/ITorvaTraService/ActivityEndResponse")]
        ActivityEndResponse ActivityEnd(ActivityEndRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/ActivityEndSecure", ReplyAction="http://tempuri.org/ITorvaTraService/ActivityEndSecureResponse")]
        ActivityEndResponse ActivityEndSecure(ActivityEndSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/ActivityCancel", ReplyAction="http://tempuri.org/ITorvaTraService/ActivityCancelResponse")]
        ActivityCancelResponse ActivityCancel(ActivityCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/ActivityCancelSecure", ReplyAction="http://tempuri.org/ITorvaTraService/ActivityCancelSecureResponse")]
        ActivityCancelResponse ActivityCancelSecure(ActivityCancelSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceDelOne", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceDelOneResponse")]
        InstanceDelOneResponse InstanceDelOne(InstanceDelOneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceDelOneSecure", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceDelOneSecureResponse")]
        InstanceDelOneResponse InstanceDelOneSecure(InstanceDelOneSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceLockUnLock", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceLockUnLockResponse")]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceLockUnLockSecure", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceLockUnLockSecureResponse")]
        InstanceLockUnLockResponse InstanceLockUnLockSecure(InstanceLockUnLockSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceSeriesGetDelimiter", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceSeriesGetDelimiterResponse")]
        InstanceSeriesGetDelimiterResponse InstanceSeriesGetDelimiter(InstanceSeriesGetDelimiterRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceStateChangeOne", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceStateChangeOneResponse")]
        InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/InstanceStateChangeOneSecure", ReplyAction="http://tempuri.org/ITorvaTraService/InstanceStateChangeOneSecureResponse")]
        InstanceStateChangeOneResponse InstanceStateChangeOneSecure(InstanceStateChangeOneSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetValue", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetValueResponse")]
        AttributeGetValueResponse AttributeGetValue(AttributeGetValueRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetValueSecure", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetValueSecureResponse")]
        AttributeGetValueResponse AttributeGetValueSecure(AttributeGetValueSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetContentType", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetContentTypeResponse")]
        AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetContentTypeSecure", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetContentTypeSecureResponse")]
        AttributeGetContentTypeResponse AttributeGetContentTypeSecure(AttributeGetContentTypeSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetValueExtended", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetValueExtendedResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessagePriority))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentDetails>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Site>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentLibrary>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentLibrary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Folder>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Folder))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Attribute>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Attribute))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtendedValue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<InstanceFilter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstanceFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtValDataType))]
        AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/AttributeGetValueExtendedSecure", ReplyAction="http://tempuri.org/ITorvaTraService/AttributeGetValueExtendedSecureResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessagePriority))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentDetails>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Site>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentLibrary>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentLibrary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Folder>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Folder))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Attribute>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Attribute))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtendedValue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<InstanceFilter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstanceFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtValDataType))]
        AttributeGetValueExtendedResponse AttributeGetValueExtendedSecure(AttributeGetValueExtendedSecureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/ValidateSession", ReplyAction="http://tempuri.org/ITorvaTraService/ValidateSessionResponse")]
        ValidateSessionResponse ValidateSession(ValidateSessionRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="TorvaTraService.IRestrictedTorvaTra")]
    internal interface IRestrictedTorvaTra {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/ActivityEnd", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/ActivityEndResponse")]
        ActivityEndResponse ActivityEnd(ActivityEndTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/InstanceDelOne", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/InstanceDelOneResponse")]
        InstanceDelOneResponse InstanceDelOne(InstanceDelOneTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/InstanceLockUnLock", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/InstanceLockUnLockResponse")]
        InstanceLockUnLockResponse InstanceLockUnLock(InstanceLockUnLockTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/InstanceStateChangeOne", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/InstanceStateChangeOneResponse")]
        InstanceStateChangeOneResponse InstanceStateChangeOne(InstanceStateChangeOneTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/AttributeGetValue", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/AttributeGetValueResponse")]
        AttributeGetValueResponse AttributeGetValue(AttributeGetValueTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/AttributeGetContentType", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/AttributeGetContentTypeResponse")]
        AttributeGetContentTypeResponse AttributeGetContentType(AttributeGetContentTypeTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/AttributeGetValueExtended", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/AttributeGetValueExtendedResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(MessagePriority))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentInfo))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentDetails>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentDetails))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Site>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Site))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<DocumentLibrary>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentLibrary))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Folder>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Folder))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<Attribute>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Attribute))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtendedValue))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.List<InstanceFilter>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(InstanceFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeExtValDataType))]
        AttributeGetValueExtendedResponse AttributeGetValueExtended(AttributeGetValueExtendedTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRestrictedTorvaTra/ActivityCancel", ReplyAction="http://tempuri.org/IRestrictedTorvaTra/ActivityCancelResponse")]
        ActivityCancelResponse ActivityCancel(ActivityCancelTokenRequest request);
    }
}
