/*
 * Declares the single Invoke operation, which takes and returns the base message type; the
 * known-type attributes let the request and response subclasses and the method-name enum travel
 * through that base type.
 */
using System.ServiceModel;

namespace JALREVIK.BPMSuite.Services.TalraNor.Interfaces
{
    [ServiceContract]
    [ServiceKnownType(typeof(InvokeRequest))]
    [ServiceKnownType(typeof(InvokeResponse))]
    [ServiceKnownType(typeof(InvokeSimpleResponse))]
    [ServiceKnownType(typeof(InvokeSimpleRequest))]
    [ServiceKnownType(typeof(JALREVIK.BPMSuite.Services.TalraNor.Services.PDGS.InvokeMethodName))]
    public interface IPDGS
    {
        [OperationContract]
        RequestResponseBase Invoke(RequestResponseBase request);
    }
}
