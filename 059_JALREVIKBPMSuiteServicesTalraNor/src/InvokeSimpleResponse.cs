/*
 * Response message carrying a result string and a separate string naming its type; both are plain
 * data-contract and XML-serializable properties with no logic.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    [Serializable]
    [DataContract]
    [XmlRoot(ElementName = "InvokeSimpleResponse", Namespace = "http://jalrevik.example/svc/InvokeSimpleResponse")]
    public class InvokeSimpleResponse : RequestResponseBase
    {
        private string m_szResult;
        [DataMember]
        [XmlElement(ElementName = "Result", Type = typeof(string))]
        public string Result
        {
            get { return m_szResult; }
            set { m_szResult = value; }
        }

        /// <summary>
        /// Kept apart from Result so a caller can tell how to read the text; nothing in this class
        /// ties the two values together.
        /// </summary>
        private string m_szResultType;
        [DataMember]
        [XmlElement(ElementName = "ResultType", Type = typeof(string))]
        public string ResultType
        {
            get { return m_szResultType; }
            set { m_szResultType = value; }
        }
    }
}
