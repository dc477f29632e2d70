using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;


namespace Deployer.BC.JalrevikPBRESI
{
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "InvokeResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [System.SerializableAttribute()]
    public class InvokeResponse : RequestResponseBase
    {

        [OptionalField()]
        private string ResultField;

        [OptionalField()]
        private string ResultTypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Result
        {
            get
            {
                return this.ResultField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ResultField, value) != true))
                {
                    this.ResultField = value;
                    this.RaisePropertyChanged("Result");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ResultType
        {
            get
            {
                return this.ResultTypeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ResultTypeField, value) != true))
                {
                    this.ResultTypeField = value;
                    this.RaisePropertyChanged("ResultType");
                }
            }
        }

        public InvokeResponse()
        {
        }
    }
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "InvokeRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Designer.Services.QuaroRex")]
    [System.SerializableAttribute()]
    public class InvokeRequest : RequestResponseBase
    {

        [OptionalField()]
        private string ParamListField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParamList
        {
            get
            {
                return this.ParamListField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ParamListField, value) != true))
                {
                    this.ParamListField = value;
                    this.RaisePropertyChanged("ParamList");
                }
            }
        }

        public InvokeRequest()
        {
        }
    }
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PBRESIClient : System.ServiceModel.ClientBase<IPBRESI>, IPBRESI
    {
        public PBRESIClient()
        {
        }

        public PBRESIClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public PBRESIClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public PBRESIClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public PBRESIClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string InvokeESB(string request)
        {
            return this.Channel.InvokeESB(request);
        }

        public RequestResponseBase Invoke(RequestResponseBase request)
        {
            return this.Channel.Invoke(request);
        }

        public BusinessProcessBPMNAddResponse BusinessProcessBPMNAdd(BusinessProcessBPMNAddRequest request)
        {
            return this.Channel.BusinessProcessBPMNAdd(request);
        }
    }
}
