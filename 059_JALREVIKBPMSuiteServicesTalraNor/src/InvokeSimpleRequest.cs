/*
 * Request message that adds the parameter list as a string holding ParamList XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    [Serializable]
    [DataContract]
    [XmlRoot(ElementName="InvokeSimpleRequest", Namespace="http://jalrevik.example/svc/InvokeSimpleRequest")]
    public class InvokeSimpleRequest : RequestResponseBase
    {
        private string m_szParamList;
        [DataMember]
        [XmlElement(ElementName = "ParamList", Type = typeof(string))]
        public string ParamList
        {
            // The dispatcher reads this property by name through the base indexer and parses it
            // with ParamList, so its text must have ParamList as its first node.
            get { return m_szParamList; }
            set { m_szParamList = value; }
        }
    }
}
