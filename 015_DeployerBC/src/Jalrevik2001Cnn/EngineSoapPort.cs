using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
namespace Deployer.BC.Jalrevik2001Cnn
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "FncAddFncIdGet", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncAddFncIdGetRequest
    {

        [MessageBodyMemberAttribute(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMemberAttribute(Namespace = "", Order = 1)]
        public string UsrPwd;

        [MessageBodyMemberAttribute(Namespace = "", Order = 2)]
        public string pstrDescription;

        [MessageBodyMemberAttribute(Namespace = "", Order = 3)]
        public string pstrConType;

        [MessageBodyMemberAttribute(Namespace = "", Order = 4)]
        public string pstrRemarks;

        [MessageBodyMemberAttribute(Namespace = "", Order = 5)]
        public string pstrVersion;

        [MessageBodyMemberAttribute(Namespace = "", Order = 6)]
        public string pstrCategory;

        [MessageBodyMemberAttribute(Namespace = "", Order = 7)]
        public int plngPkgId;

        [MessageBodyMemberAttribute(Namespace = "", Order = 8)]
        public string pNodeImage;

        [MessageBodyMemberAttribute(Namespace = "", Order = 9)]
        public string pNodePkg;

        public FncAddFncIdGetRequest()
        {
        }

        public FncAddFncIdGetRequest(string UsrId, string UsrPwd, string pstrDescription, string pstrConType, string pstrRemarks, string pstrVersion, string pstrCategory, int plngPkgId, string pNodeImage, string pNodePkg)
        {
            this.UsrId = UsrId;
            this.UsrPwd = UsrPwd;
            this.pstrDescription = pstrDescription;
            this.pstrConType = pstrConType;
            this.pstrRemarks = pstrRemarks;
            this.pstrVersion = pstrVersion;
            this.pstrCategory = pstrCategory;
            this.plngPkgId = plngPkgId;
            this.pNodeImage = pNodeImage;
            this.pNodePkg = pNodePkg;
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class EngineSoapPortClient : ClientBase<EngineSoapPort>, EngineSoapPort
    {

        public EngineSoapPortClient()
        {
        }

        public EngineSoapPortClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public EngineSoapPortClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineSoapPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public EngineSoapPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public FncGetAllCountResponse FncGetAllCount(FncGetAllCountRequest request)
        {
            return base.Channel.FncGetAllCount(request);
        }

        public GetOneNodeResponse GetOneNode(GetOneNodeRequest request)
        {
            return base.Channel.GetOneNode(request);
        }

        public FncUpdateResponse FncUpdate(FncUpdateRequest request)
        {
            return base.Channel.FncUpdate(request);
        }

        public FncDelOneResponse FncDelOne(FncDelOneRequest request)
        {
            return base.Channel.FncDelOne(request);
        }

        public UpdateDefinitionResponse UpdateDefinition(UpdateDefinitionRequest request)
        {
            return base.Channel.UpdateDefinition(request);
        }

        public FncAddResponse FncAdd(FncAddRequest request)
        {
            return base.Channel.FncAdd(request);
        }

        public GetAllNodeResponse GetAllNode(GetAllNodeRequest request)
        {
            return base.Channel.GetAllNode(request);
        }

        public FncTabsGetDefinitionResponse FncTabsGetDefinition(FncTabsGetDefinitionRequest request)
        {
            return base.Channel.FncTabsGetDefinition(request);
        }

        public FncTypesGetAllResponse FncTypesGetAll(FncTypesGetAllRequest request)
        {
            return base.Channel.FncTypesGetAll(request);
        }

        public FncAddFncIdGetResponse FncAddFncIdGet(FncAddFncIdGetRequest request)
        {
            return base.Channel.FncAddFncIdGet(request);
        }

        public LicenceValidateAddResponse LicenceValidateAdd(LicenceValidateAddRequest request)
        {
            return base.Channel.LicenceValidateAdd(request);
        }
    }
}
