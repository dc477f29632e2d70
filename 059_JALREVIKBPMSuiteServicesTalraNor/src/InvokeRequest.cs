/*
 * Request message that adds no fields to the base type and differs only in its XML root name and
 * namespace.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    [Serializable]
    [DataContract]
    [XmlRoot(ElementName="InvokeRequest", Namespace="http://jalrevik.example/svc/InvokeRequest")]
    public class InvokeRequest : RequestResponseBase
    {
        public InvokeRequest()
        {
        }
    }
}
