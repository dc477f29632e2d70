using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

// Replies of the Jalrevik2001Cnn SOAP port (rpc/encoded): each carries the operation's Result;
// and the request of LicenceValidateAdd, which this client declares and does not call.
namespace Deployer.BC.Jalrevik2001Cnn
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "LicenceValidateAdd", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class LicenceValidateAddRequest
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UsrId;

        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UsrPwd;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncGetAllCountResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncGetAllCountResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetOneNodeResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class GetOneNodeResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncUpdateResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncUpdateResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncDelOneResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncDelOneResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "UpdateDefinitionResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class UpdateDefinitionResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncAddResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncAddResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetAllNodeResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class GetAllNodeResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncTabsGetDefinitionResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncTabsGetDefinitionResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncTypesGetAllResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncTypesGetAllResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FncAddFncIdGetResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class FncAddFncIdGetResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int Result;
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "LicenceValidateAddResponse", WrapperNamespace = "http://tempuri.org/message/", IsWrapped = true)]
    public class LicenceValidateAddResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string Result;
    }
}
