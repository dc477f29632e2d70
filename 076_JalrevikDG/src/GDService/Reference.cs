namespace Jalrevik.DG.GDService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropPrfGetOneRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropPrfGetOneRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string PrfId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string UsrId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string GrpId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string LanguageId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string ItemId;

        public AddPropPrfGetOneRequest() {
        }
        
        public AddPropPrfGetOneRequest(string PrfId, string SessionToken, string UsrId, string GrpId, string LanguageId, string ItemId) {
            this.PrfId = PrfId;
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.GrpId = GrpId;
            this.LanguageId = LanguageId;
            this.ItemId = ItemId;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropDefGetOneRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropDefGetOneRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GroupId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string UsrId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string ItemId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string LanguageId;

        public AddPropDefGetOneRequest() {
        }
        
        public AddPropDefGetOneRequest(string GroupId, string SessionToken, string UsrId, string ItemId, string LanguageId) {
            this.GroupId = GroupId;
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.ItemId = ItemId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddPropUsrGetOneRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddPropUsrGetOneRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GroupId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionToken;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string UsrId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string ItemId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string LanguageId;

        public AddPropUsrGetOneRequest() {
        }
        
        public AddPropUsrGetOneRequest(string GroupId, string SessionToken, string UsrId, string ItemId, string LanguageId) {
            this.GroupId = GroupId;
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.ItemId = ItemId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="RightDefGetOneRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class RightDefGetOneRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GroupId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string ItemId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string LanguageId;
        
        public RightDefGetOneRequest() {
        }
        
        public RightDefGetOneRequest(string GroupId, string SessionToken, string UsrId, string ItemId, string LanguageId) {
            this.GroupId = GroupId;
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.ItemId = ItemId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UsrGetOneUserRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UsrGetOneUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string LanguageId;
        
        public UsrGetOneUserRequest() {
        }
        
        public UsrGetOneUserRequest(string SessionToken, string UsrId, string LanguageId) {
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UsrChangePasswordRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UsrChangePasswordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string CurrentPassword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string UsrId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string LanguageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string NewPassword;
        
        public UsrChangePasswordRequest() {
        }
        
        public UsrChangePasswordRequest(string CurrentPassword, string SessionToken, string UsrId, string LanguageId, string NewPassword) {
            this.CurrentPassword = CurrentPassword;
            this.SessionToken = SessionToken;
            this.UsrId = UsrId;
            this.LanguageId = LanguageId;
            this.NewPassword = NewPassword;
        }
    }
}
