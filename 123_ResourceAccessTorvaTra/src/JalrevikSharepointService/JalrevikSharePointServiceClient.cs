namespace ResourceAccess.TorvaTra.JalrevikSharepointService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class JalrevikSharePointServiceClient : System.ServiceModel.ClientBase<ResourceAccess.TorvaTra.JalrevikSharepointService.IJalrevikSharePointService>, ResourceAccess.TorvaTra.JalrevikSharepointService.IJalrevikSharePointService {
        
        public JalrevikSharePointServiceClient() {
        }
        
        public JalrevikSharePointServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public JalrevikSharePointServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JalrevikSharePointServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JalrevikSharePointServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.UploadDocumentResponse UploadDocument(ResourceAccess.TorvaTra.JalrevikSharepointService.UploadDocumentRequest request) {
            return base.Channel.UploadDocument(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.DownloadDocumentResponse DownloadDocument(ResourceAccess.TorvaTra.JalrevikSharepointService.DownloadDocumentRequest request) {
            return base.Channel.DownloadDocument(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.DeleteDocumentResponse DeleteDocument(ResourceAccess.TorvaTra.JalrevikSharepointService.DeleteDocumentRequest request) {
            return base.Channel.DeleteDocument(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentResponse GetDocument(ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentRequest request) {
            return base.Channel.GetDocument(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentsResponse GetDocuments(ResourceAccess.TorvaTra.JalrevikSharepointService.GetDocumentsRequest request) {
            return base.Channel.GetDocuments(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.GetSitesResponse GetSites(ResourceAccess.TorvaTra.JalrevikSharepointService.GetSitesRequest request) {
            return base.Channel.GetSites(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.SearchDocumentsResponse SearchDocuments(ResourceAccess.TorvaTra.JalrevikSharepointService.SearchDocumentsRequest request) {
            return base.Channel.SearchDocuments(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.AddSiteResponse AddSite(ResourceAccess.TorvaTra.JalrevikSharepointService.AddSiteRequest request) {
            return base.Channel.AddSite(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.AddDocLibraryResponse AddDocLibrary(ResourceAccess.TorvaTra.JalrevikSharepointService.AddDocLibraryRequest request) {
            return base.Channel.AddDocLibrary(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.AddFoldersResponse AddFolders(ResourceAccess.TorvaTra.JalrevikSharepointService.AddFoldersRequest request) {
            return base.Channel.AddFolders(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileResponse MoveFile(ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileRequest request) {
            return base.Channel.MoveFile(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileResponse CopyFile(ResourceAccess.TorvaTra.JalrevikSharepointService.MoveFileRequest request) {
            return base.Channel.CopyFile(request);
        }
        
        public ResourceAccess.TorvaTra.JalrevikSharepointService.GetFileResponse GetFile(ResourceAccess.TorvaTra.JalrevikSharepointService.GetFileRequest request) {
            return base.Channel.GetFile(request);
        }
    }
}
