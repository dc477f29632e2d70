namespace TelleTix.TorvaTraService {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="TorvaTraService.ITorvaTraService")]
internal interface ITorvaTraService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/UploadDocument", ReplyAction="http://tempuri.org/ITorvaTraService/UploadDocumentResponse")]
    TelleTix.TorvaTraService.UploadDocumentResponse UploadDocument(TelleTix.TorvaTraService.UploadDocumentRequest request);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/DownloadDocument", ReplyAction="http://tempuri.org/ITorvaTraService/DownloadDocumentResponse")]
    TelleTix.TorvaTraService.DownloadDocumentResponse DownloadDocument(TelleTix.TorvaTraService.DownloadDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/DeleteDocument", ReplyAction="http://tempuri.org/ITorvaTraService/DeleteDocumentResponse")]
    TelleTix.TorvaTraService.DeleteDocumentResponse DeleteDocument(TelleTix.TorvaTraService.DeleteDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/SearchDocuments", ReplyAction="http://tempuri.org/ITorvaTraService/SearchDocumentsResponse")]
    TelleTix.TorvaTraService.SearchDocumentsResponse SearchDocuments(TelleTix.TorvaTraService.SearchDocumentsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetDocument", ReplyAction="http://tempuri.org/ITorvaTraService/GetDocumentResponse")]
    TelleTix.TorvaTraService.GetDocumentResponse GetDocument(TelleTix.TorvaTraService.GetDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetDocuments", ReplyAction="http://tempuri.org/ITorvaTraService/GetDocumentsResponse")]
    TelleTix.TorvaTraService.GetDocumentsResponse GetDocuments(TelleTix.TorvaTraService.GetDocumentsRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITorvaTraService/GetSites", ReplyAction="http://tempuri.org/ITorvaTraService/GetSitesResponse")]
    TelleTix.TorvaTraService.GetSitesResponse GetSites(TelleTix.TorvaTraService.GetSitesRequest request);
}
}
