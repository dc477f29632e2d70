namespace Jalrevik.DG.BPService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceCountRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceCountRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int SubProId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int ActId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public string NodeKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public System.Collections.Generic.List<InstanceFilter> InstanceFilters;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public bool OverrideExistingFilters;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public int PaginateRowsByPage;
        
        public GetInstanceCountRequest() {
        }
        
        public GetInstanceCountRequest(string SessionToken, string UsrId, string LanguageId, string OrgId, string UoId, string ProfId, int PngId, int VersionId, int SubProId, int ActId, string NodeKey, System.Collections.Generic.List<InstanceFilter> InstanceFilters, bool OverrideExistingFilters, int PaginateRowsByPage) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.OrgId = OrgId;
            this.UoId = UoId;
            this.ProfId = ProfId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.SubProId = SubProId;
            this.ActId = ActId;
            this.NodeKey = NodeKey;
            this.InstanceFilters = InstanceFilters;
            this.OverrideExistingFilters = OverrideExistingFilters;
            this.PaginateRowsByPage = PaginateRowsByPage;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInstanceCountResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInstanceCountResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public long InstancesCount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public long PagesCount;
        
        public GetInstanceCountResponse() {
        }
        
        public GetInstanceCountResponse(long InstancesCount, long PagesCount) {
            this.InstancesCount = InstancesCount;
            this.PagesCount = PagesCount;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PackageGetOneRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PackageGetOneRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public long TrxId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        public PackageGetOneRequest() {
        }
        
        public PackageGetOneRequest(long TrxId, string UsrId, string LanguageId) {
            this.TrxId = TrxId;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PackageGetOneSecureRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PackageGetOneSecureRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Guid TrxId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        public PackageGetOneSecureRequest() {
        }
        
        public PackageGetOneSecureRequest(System.Guid TrxId, string UsrId, string LanguageId) {
            this.TrxId = TrxId;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PackageGetOneTokenRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class PackageGetOneTokenRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Nullable<System.Guid> SecureTrxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public long TrxId;
        
        public PackageGetOneTokenRequest() {
        }
        
        public PackageGetOneTokenRequest(string Token, System.Nullable<System.Guid> SecureTrxID, string UsrId, string LanguageId, long TrxId) {
            this.Token = Token;
            this.SecureTrxID = SecureTrxID;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.TrxId = TrxId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="InstanceLockUnLockRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class InstanceLockUnLockRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public bool Lock;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public string UsrLock;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public int SubProId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public int ActId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public int InsId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=13)]
        public string LockAdditionalData;
        
        public InstanceLockUnLockRequest() {
        }
        
        public InstanceLockUnLockRequest(string SessionToken, string UsrId, string LanguageId, string OrgId, string UoId, string ProfId, bool Lock, string UsrLock, int PngId, int VersionId, int SubProId, int ActId, int InsId, string LockAdditionalData) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.OrgId = OrgId;
            this.UoId = UoId;
            this.ProfId = ProfId;
            this.Lock = Lock;
            this.UsrLock = UsrLock;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.SubProId = SubProId;
            this.ActId = ActId;
            this.InsId = InsId;
            this.LockAdditionalData = LockAdditionalData;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityFiltersRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityFiltersRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int ActId;
        
        public GetActivityFiltersRequest() {
        }
        
        public GetActivityFiltersRequest(string SessionToken, string UsrId, string LanguageId, int PngId, int VersionId, int ActId) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.ActId = ActId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityFiltersResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityFiltersResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Collections.Generic.List<Attribute> Attributes;
        
        public GetActivityFiltersResponse() {
        }
        
        public GetActivityFiltersResponse(System.Collections.Generic.List<Attribute> Attributes) {
            this.Attributes = Attributes;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTraceTextRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTraceTextRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int SubProId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int ActId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int InsId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public bool ApplyOrder;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public bool ShowAll;
        
        public GetTraceTextRequest() {
        }
        
        public GetTraceTextRequest(string SessionToken, string UsrId, string LanguageId, int PngId, int VersionId, int SubProId, int ActId, int InsId, bool ApplyOrder, bool ShowAll) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.SubProId = SubProId;
            this.ActId = ActId;
            this.InsId = InsId;
            this.ApplyOrder = ApplyOrder;
            this.ShowAll = ShowAll;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTraceTextResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTraceTextResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Collections.Generic.List<ActivityTrace> Activities;
        
        public GetTraceTextResponse() {
        }
        
        public GetTraceTextResponse(System.Collections.Generic.List<ActivityTrace> Activities) {
            this.Activities = Activities;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProfileDocumentationRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProfileDocumentationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string pPrfId;
        
        public GetProfileDocumentationRequest() {
        }
        
        public GetProfileDocumentationRequest(string SessionToken, string UsrId, string LanguageId, int PngId, int VersionId, string pPrfId) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.pPrfId = pPrfId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetActivityDocumentationRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetActivityDocumentationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public int ActId;
        
        public GetActivityDocumentationRequest() {
        }
        
        public GetActivityDocumentationRequest(string SessionToken, string UsrId, string LanguageId, int PngId, int VersionId, int ActId) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.ActId = ActId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetProcessDocumentationRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetProcessDocumentationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public int VersionId;
        
        public GetProcessDocumentationRequest() {
        }
        
        public GetProcessDocumentationRequest(string SessionToken, string UsrId, string LanguageId, int PngId, int VersionId) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.PngId = PngId;
            this.VersionId = VersionId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetInboxCantRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetInboxCantRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string OrgId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string UoId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ProfId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public int PngId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public int VersionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=8)]
        public int SubProId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=9)]
        public int ActId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=10)]
        public System.Collections.Generic.List<InstanceFilter> InstanceFilters;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=11)]
        public System.Nullable<int> ISPADue;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=12)]
        public System.Nullable<System.DateTime> ISPADate;
        
        public GetInboxCantRequest() {
        }
        
        public GetInboxCantRequest(string SessionToken, string UsrId, string LanguageId, string OrgId, string UoId, string ProfId, int PngId, int VersionId, int SubProId, int ActId, System.Collections.Generic.List<InstanceFilter> InstanceFilters, System.Nullable<int> ISPADue, System.Nullable<System.DateTime> ISPADate) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.OrgId = OrgId;
            this.UoId = UoId;
            this.ProfId = ProfId;
            this.PngId = PngId;
            this.VersionId = VersionId;
            this.SubProId = SubProId;
            this.ActId = ActId;
            this.InstanceFilters = InstanceFilters;
            this.ISPADue = ISPADue;
            this.ISPADate = ISPADate;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BPServiceClient : System.ServiceModel.ClientBase<IBPService>, IBPService {
        
        public BPServiceClient() {
        }
        
        public BPServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BPServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BPServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BPServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Jalrevik.DG.BPService.GetTreeViewResponse GetTreeView(Jalrevik.DG.BPService.GetTreeViewRequest request) {
            return base.Channel.GetTreeView(request);
        }
        
        public Jalrevik.DG.BPService.GetFunctionResponse GetFunction(Jalrevik.DG.BPService.GetFunctionRequest request) {
            return base.Channel.GetFunction(request);
        }
        
        public Jalrevik.DG.BPService.GetActivityInfoResponse GetActivityInfo(Jalrevik.DG.BPService.GetActivityInfoRequest request) {
            return base.Channel.GetActivityInfo(request);
        }
        
        public Jalrevik.DG.BPService.GetInstanceInfoResponse GetInstanceInfo(Jalrevik.DG.BPService.GetInstanceInfoRequest request) {
            return base.Channel.GetInstanceInfo(request);
        }
        
        public Jalrevik.DG.BPService.GetNewTrxIdResponse GetNewTrxId(Jalrevik.DG.BPService.GetNewTrxIdRequest request) {
            return base.Channel.GetNewTrxId(request);
        }
        
        public Jalrevik.DG.BPService.GetNewTrxIdSecureResponse GetNewTrxIdSecure(Jalrevik.DG.BPService.GetNewTrxIdRequest request) {
            return base.Channel.GetNewTrxIdSecure(request);
        }
        
        public Jalrevik.DG.BPService.GetInboxResponse GetInbox(Jalrevik.DG.BPService.GetInboxRequest request) {
            return base.Channel.GetInbox(request);
        }
        
        public Jalrevik.DG.BPService.GetInboxAllResponse GetInboxAll(Jalrevik.DG.BPService.GetInboxAllRequest request) {
            return base.Channel.GetInboxAll(request);
        }
        
        public Jalrevik.DG.BPService.GetInstanceViewerResponse GetInstanceViewer(Jalrevik.DG.BPService.GetInstanceViewerRequest request) {
            return base.Channel.GetInstanceViewer(request);
        }
        
        public Jalrevik.DG.BPService.GetInstanceCountResponse GetInstanceCount(Jalrevik.DG.BPService.GetInstanceCountRequest request) {
            return base.Channel.GetInstanceCount(request);
        }
        
        public Jalrevik.DG.BPService.PackageGetOneResponse PackageGetOne(Jalrevik.DG.BPService.PackageGetOneRequest request) {
            return base.Channel.PackageGetOne(request);
        }
        
        public Jalrevik.DG.BPService.PackageGetOneResponse PackageGetOneSecure(Jalrevik.DG.BPService.PackageGetOneSecureRequest request) {
            return base.Channel.PackageGetOneSecure(request);
        }
        
        public Jalrevik.DG.BPService.PackageGetOneResponse PackageGetOneWithToken(Jalrevik.DG.BPService.PackageGetOneTokenRequest request) {
            return base.Channel.PackageGetOneWithToken(request);
        }
        
        public Jalrevik.DG.BPService.InstanceLockUnLockResponse InstanceLockUnLock(Jalrevik.DG.BPService.InstanceLockUnLockRequest request) {
            return base.Channel.InstanceLockUnLock(request);
        }
        
        public Jalrevik.DG.BPService.GetActivityFiltersResponse GetActivityFilters(Jalrevik.DG.BPService.GetActivityFiltersRequest request) {
            return base.Channel.GetActivityFilters(request);
        }
        
        public Jalrevik.DG.BPService.GetTraceTextResponse GetTraceText(Jalrevik.DG.BPService.GetTraceTextRequest request) {
            return base.Channel.GetTraceText(request);
        }
        
        public Jalrevik.DG.BPService.GetProfileDocumentationResponse GetProfileDocumentation(Jalrevik.DG.BPService.GetProfileDocumentationRequest request) {
            return base.Channel.GetProfileDocumentation(request);
        }
        
        public Jalrevik.DG.BPService.GetActivityDocumentationResponse GetActivityDocumentation(Jalrevik.DG.BPService.GetActivityDocumentationRequest request) {
            return base.Channel.GetActivityDocumentation(request);
        }
        
        public Jalrevik.DG.BPService.GetProcessDocumentationResponse GetProcessDocumentation(Jalrevik.DG.BPService.GetProcessDocumentationRequest request) {
            return base.Channel.GetProcessDocumentation(request);
        }
        
        public Jalrevik.DG.BPService.GetInboxCantResponse GetInboxCant(Jalrevik.DG.BPService.GetInboxCantRequest request) {
            return base.Channel.GetInboxCant(request);
        }
    }
}
