/*
 * Response that wraps the JalrevikCQ produced for ActivityEnd. Body is null for method names that
 * the dispatcher has no case for.
 */
using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [System.Xml.Serialization.XmlRoot(ElementName = "InvokeResponse", Namespace = "http://bpm.example/svc/InvokeResponse")]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class InvokeResponse : RequestResponseBase
    {
        private JalrevikCQ m_oBody = null;

        [System.Xml.Serialization.XmlElement(ElementName = "Body", Type = typeof(JalrevikCQ))]
        [System.Runtime.Serialization.DataMember]
        public JalrevikCQ Body
        {
            get { return this.m_oBody; }
            set { this.m_oBody = value; }
        }
    }
}
