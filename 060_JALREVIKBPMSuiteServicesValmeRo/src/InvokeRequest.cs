/*
 * Request that carries a JalrevikCQ message in Body. The dispatcher reads Body by name through the
 * base-class indexer and hands it to ActivityEnd.
 */
using System;
using JALREVIK.BPMSuite.Services.BPService.Entities;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [System.Xml.Serialization.XmlRoot(ElementName = "InvokeRequest", Namespace = "http://bpm.example/svc/InvokeRequest")]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class InvokeRequest : RequestResponseBase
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
