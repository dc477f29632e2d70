#pragma warning disable 1591

namespace ResourceAccess.TorvaTra.JalrevikSharepointService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JalrevikSharepointService.IJalrevikSharePointService")]
    public interface IJalrevikSharePointService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/UploadDocument", ReplyAction="http://tempuri.org/IJalrevikSharePointService/UploadDocumentResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.UploadDocumentResponse UploadDocument(UploadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/DownloadDocument", ReplyAction="http://tempuri.org/IJalrevikSharePointService/DownloadDocumentResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.DownloadDocumentResponse DownloadDocument(DownloadDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/DeleteDocument", ReplyAction="http://tempuri.org/IJalrevikSharePointService/DeleteDocumentResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/GetDocument", ReplyAction="http://tempuri.org/IJalrevikSharePointService/GetDocumentResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentResponse GetDocument(GetDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/GetDocuments", ReplyAction="http://tempuri.org/IJalrevikSharePointService/GetDocumentsResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentsResponse GetDocuments(GetDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/GetSites", ReplyAction="http://tempuri.org/IJalrevikSharePointService/GetSitesResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.GetSitesResponse GetSites(GetSitesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/SearchDocuments", ReplyAction="http://tempuri.org/IJalrevikSharePointService/SearchDocumentsResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.SearchDocumentsResponse SearchDocuments(SearchDocumentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/AddSite", ReplyAction="http://tempuri.org/IJalrevikSharePointService/AddSiteResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.AddSiteResponse AddSite(AddSiteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/AddDocLibrary", ReplyAction="http://tempuri.org/IJalrevikSharePointService/AddDocLibraryResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.AddDocLibraryResponse AddDocLibrary(AddDocLibraryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/AddFolders", ReplyAction="http://tempuri.org/IJalrevikSharePointService/AddFoldersResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.AddFoldersResponse AddFolders(AddFoldersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/MoveFile", ReplyAction="http://tempuri.org/IJalrevikSharePointService/MoveFileResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileResponse MoveFile(MoveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/CopyFile", ReplyAction="http://tempuri.org/IJalrevikSharePointService/CopyFileResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileResponse CopyFile(MoveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJalrevikSharePointService/GetFile", ReplyAction="http://tempuri.org/IJalrevikSharePointService/GetFileResponse")]
        ResourceAccess.TorvaTra.JalrevikSharepointService.GetFileResponse GetFile(GetFileRequest request);
    }
}

#pragma warning restore 1591
