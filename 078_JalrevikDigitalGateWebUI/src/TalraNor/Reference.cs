// Client proxy types of the Digital Gate service (059, contract IPDGS): the data contracts as the
// service declares them (namespace JALREVIK.BPMSuite.Services.TalraNor) and the client class.
namespace Jalrevik.DigitalGate.Web.UI.TalraNor {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract(Name = "RequestResponseBase", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.TalraNor")]
    [KnownType(typeof(InvokeSimpleRequest))]
    [KnownType(typeof(InvokeResponse))]
    public class RequestResponseBase {
        [DataMember]
        public string MethodName { get; set; }
        [DataMember(IsRequired = true)]
        public string UsrId { get; set; }
        [DataMember(IsRequired = true)]
        public string UsrPwd { get; set; }
    }

    [DataContract(Name = "InvokeSimpleRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.TalraNor")]
    public class InvokeSimpleRequest : RequestResponseBase {
        [DataMember]
        public string ParamList { get; set; }
    }

    [DataContract(Name = "InvokeResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.TalraNor")]
    public class InvokeResponse : RequestResponseBase {
        [DataMember]
        public string Body { get; set; }
    }

    /// <summary>Calls the service through the endpoint configured for contract "TalraNor.IPDGS".</summary>
    public class PDGSClient : ClientBase<IPDGS>, IPDGS {
        public RequestResponseBase Invoke(RequestResponseBase request) {
            return base.Channel.Invoke(request);
        }

        /// <summary>A simple request is always answered with an InvokeResponse.</summary>
        public InvokeResponse Invoke(InvokeSimpleRequest request) {
            return (InvokeResponse)base.Channel.Invoke(request);
        }
    }
}
