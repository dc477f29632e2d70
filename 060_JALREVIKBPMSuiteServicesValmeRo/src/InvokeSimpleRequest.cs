/*
 * Request whose parameters travel as one string of comma-separated name=value pairs, such as
 * "TrxId=5,AtrId=X", which ParamList.GetParamList parses.
 */
using System;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [System.Xml.Serialization.XmlRoot(ElementName = "InvokeSimpleRequest", Namespace = "http://bpm.example/svc/InvokeSimpleRequest")]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class InvokeSimpleRequest : RequestResponseBase
    {
        private string m_szParamList = null;

        [System.Xml.Serialization.XmlElement(ElementName = "ParamList", Type = typeof(string))]
        [System.Runtime.Serialization.DataMember]
        public string ParamList
        {
            get { return this.m_szParamList; }
            set { this.m_szParamList = value; }
        }
    }
}
