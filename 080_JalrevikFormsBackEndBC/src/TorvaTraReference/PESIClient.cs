namespace Jalrevik.Forms.BackEnd.BC.TorvaTraReference {
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PESIClient : ClientBase<IPESI>, IPESI {
        public PESIClient() {
        }
        
        public PESIClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PESIClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PESIClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PESIClient(Binding binding, EndpointAddress remoteAddress) : 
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
