// The request and response types RequestResponseBase knows (KnownType), as the PESI service (060)
// defines them; the JalrevikCQ Body of InvokeRequest/InvokeResponse is not read here and is left
// out (an IExtensibleDataObject keeps it as extension data).
using System.Runtime.Serialization;

namespace DaltaLio.ValmeRo
{
    [DataContract(Name = "InvokeRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    internal class InvokeRequest : RequestResponseBase
    {
    }

    [DataContract(Name = "InvokeResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    internal class InvokeResponse : RequestResponseBase
    {
    }

    [DataContract(Name = "InvokeSimpleRequest", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    internal class InvokeSimpleRequest : RequestResponseBase
    {
        [DataMember] public string ParamList { get; set; }
    }

    [DataContract(Name = "InvokeSimpleResponse", Namespace = "http://schemas.datacontract.org/2004/07/JALREVIK.BPMSuite.Services.ValmeRo")]
    internal class InvokeSimpleResponse : RequestResponseBase
    {
        [DataMember] public string Result { get; set; }
        [DataMember] public string ResultType { get; set; }
    }
}
