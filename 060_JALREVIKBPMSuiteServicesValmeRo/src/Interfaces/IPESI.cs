/*
 * WCF contract with two entry points: InvokeESB exchanges XML text, while Invoke exchanges typed
 * objects. The known types let the four RequestResponseBase subclasses travel wherever the base
 * type is declared.
 */
using System.ServiceModel;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.ValmeRo.Interfaces
{
    [ServiceContract]
    [ServiceKnownType(typeof(InvokeRequest))]
    [ServiceKnownType(typeof(InvokeResponse))]
    [ServiceKnownType(typeof(InvokeSimpleRequest))]
    [ServiceKnownType(typeof(InvokeSimpleResponse))]
    public interface IPESI
    {  
        /* Métodos. */
        [OperationContract]
        string InvokeESB(string request);
        [OperationContract]
        RequestResponseBase Invoke(RequestResponseBase request);
    }
}
