/*
 * Declares a service contract, found under the configuration name TalraNor.IPDGS, with one Invoke
 * operation whose request and reply are both RequestResponseBase objects.
 */
namespace Jalrevik.DigitalGate.Web.UI.TalraNor {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="TalraNor.IPDGS")]
    public interface IPDGS {
        
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPDGS/Invoke", ReplyAction="http://tempuri.org/IPDGS/InvokeResponse")]
        RequestResponseBase Invoke(RequestResponseBase request);
    }
}
