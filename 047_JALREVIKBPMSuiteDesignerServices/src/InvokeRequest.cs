/*
 * Request message for Invoke: the base MethodName names the operation and ParamList carries
 * ParamList XML text, which Invoke parses before calling BPRESI; both data contract and
 * XmlSerializer mappings are declared.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [DataContract]
    [XmlRoot(ElementName = "InvokeRequest", Namespace = "http://bpm.example/svc/InvokeRequest")]
    public class InvokeRequest : RequestResponseBase
    {
        private string m_szParamList = null;

        [DataMember()]
        [XmlElement(ElementName = "ParamList", Type = typeof(string))]
        public string ParamList
        {
            get { return m_szParamList; }
            set { m_szParamList = value; }
        }
    }
}
