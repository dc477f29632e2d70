#pragma warning disable 1591

namespace DaltaLio.ValmeRo {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessagePriority", Namespace="http://schemas.datacontract.org/2004/07/System.Messaging")]
    internal enum MessagePriority : int {
        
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
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ValmeRo.IPESI")]
    internal interface IPESI {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPESI/InvokeESB", ReplyAction="http://tempuri.org/IPESI/InvokeESBResponse")]
        string InvokeESB(string request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPESI/Invoke", ReplyAction="http://tempuri.org/IPESI/InvokeResponse")]
        RequestResponseBase Invoke(RequestResponseBase request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class PESIClient : System.ServiceModel.ClientBase<IPESI>, IPESI {
        
        public PESIClient() {
        }
        
        public PESIClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PESIClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PESIClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PESIClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string InvokeESB(string request) {
            return base.Channel.InvokeESB(request);
        }
        
        public RequestResponseBase Invoke(RequestResponseBase request) {
            return base.Channel.Invoke(request);
        }
    }
}

#pragma warning restore 1591
