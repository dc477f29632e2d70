/*
 * Response message returned by Invoke; Body carries the string the dispatched method produced,
 * which may be XML, plain text or serialized output.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    [Serializable]
    [DataContract]
    [XmlRoot(ElementName = "InvokeResponse", Namespace = "http://jalrevik.example/svc/InvokeResponse")]
    public class InvokeResponse : RequestResponseBase
    {
        private string m_oBody;
        [DataMember]
        [XmlElement(ElementName = "Body", Type = typeof(string))]
        public string Body
        {
            get { return m_oBody; }
            set { m_oBody = value; }
        }
    }
}
