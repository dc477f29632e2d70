/*
 * Response holding a single string result plus the name of its type, returned by the attribute
 * read, lock and package delete operations.
 */
using System;
using System.Runtime.Serialization;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [System.Xml.Serialization.XmlRoot(ElementName = "InvokeSimpleResponse", Namespace = "http://bpm.example/svc/InvokeSimpleResponse")]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class InvokeSimpleResponse : RequestResponseBase
    {
        /// <summary>
        /// Set by the shown operations to the attribute value read, the echoed Lock flag, or "OK".
        /// </summary>
        private string m_szResult = null;
        /// <summary>
        /// Every shown response sets this to typeof(string).ToString(), that is "System.String".
        /// </summary>
        private string m_szResultType = null;

        [System.Xml.Serialization.XmlElement(ElementName = "Result", Type = typeof(string))]
        [System.Runtime.Serialization.DataMember]
        public string Result
        {
            get { return this.m_szResult; }
            set { this.m_szResult = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "ResultType", Type = typeof(string))]
        [System.Runtime.Serialization.DataMember]
        public string ResultType
        {
            get { return this.m_szResultType; }
            set { this.m_szResultType = value; }
        }
    }
}
