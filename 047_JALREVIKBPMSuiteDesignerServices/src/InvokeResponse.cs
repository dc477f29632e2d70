/*
 * Response message built by Invoke: MethodName echoes the request and Result holds the called
 * method's text. Both serializer mappings are declared, so InvokeESB can return it as XML.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [DataContract]
    [XmlRoot(ElementName = "InvokeResponse", Namespace = "http://bpm.example/svc/InvokeResponse")]
    public class InvokeResponse : RequestResponseBase
    {
        private string m_szResult = null;
        /// <summary>
        /// Invoke leaves ResultType unset.
        /// </summary>
        private string m_szResultType = null;

        [DataMember()]
        [XmlElement(ElementName = "Result", Type = typeof(string))]
        public string Result
        {
            get { return m_szResult; }
            set { m_szResult = value; }
        }

        [DataMember()]
        [XmlElement(ElementName = "ResultType", Type = typeof(string))]
        public string ResultType
        {
            get { return m_szResultType; }
            set { m_szResultType = value; }
        }
    }
}
