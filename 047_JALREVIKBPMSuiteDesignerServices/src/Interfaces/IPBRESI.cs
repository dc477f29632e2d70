/*
 * WCF contract with three operations: InvokeESB takes XML text, Invoke takes a typed request and
 * BusinessProcessBPMNAdd stores process definitions; the known types let the base message carry
 * both subclasses.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex.Interfaces
{
    using System.ServiceModel;
using JALREVIK.BPMSuite.Designer.Services.QuaroRex.Interfaces;

    [ServiceContract]
    [ServiceKnownType(typeof(InvokeRequest))]
    [ServiceKnownType(typeof(InvokeResponse))]
    interface IPBRESI
    {
        [OperationContract]
        string InvokeESB(string request);

        [OperationContract]
        RequestResponseBase Invoke(RequestResponseBase request);

        [OperationContract]
        BusinessProcessBPMNAddResponse BusinessProcessBPMNAdd(BusinessProcessBPMNAddRequest request);
    }
}
