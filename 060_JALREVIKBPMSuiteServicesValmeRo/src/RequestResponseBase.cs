/*
 * Base of all four request and response messages. It carries the MethodName that the dispatcher
 * switches on, and its attributes let both the XML serializer and the data-contract serializer
 * resolve the subclasses.
 */
using System;

namespace JALREVIK.BPMSuite.Services.ValmeRo
{
    [System.Xml.Serialization.XmlRoot(ElementName = "RequestResponseBase", Namespace = "http://bpm.example/svc/RequestResponseBase")]
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    // The service contract's known types (IPESI), also here: Mono's WCF reads them only from the type.
    [System.Runtime.Serialization.KnownType(typeof(InvokeRequest)), System.Runtime.Serialization.KnownType(typeof(InvokeResponse)), System.Runtime.Serialization.KnownType(typeof(InvokeSimpleRequest)), System.Runtime.Serialization.KnownType(typeof(InvokeSimpleResponse))]
    [System.Xml.Serialization.XmlInclude(typeof(InvokeRequest)), System.Xml.Serialization.XmlInclude(typeof(InvokeResponse)), System.Xml.Serialization.XmlInclude(typeof(InvokeSimpleRequest)), System.Xml.Serialization.XmlInclude(typeof(InvokeSimpleResponse))]
    public class RequestResponseBase
    {
        /// <summary>
        /// Zero is the first enum member, ActivityEnd, so a message that omits MethodName is
        /// dispatched as ActivityEnd.
        /// </summary>
        private Services.PESI.InvokeMethodName m_eMethodName = 0;
        
        [System.Xml.Serialization.XmlElement(ElementName = "MethodName", Type = typeof(Services.PESI.InvokeMethodName))]
        [System.Runtime.Serialization.DataMember]
        public Services.PESI.InvokeMethodName MethodName
        {
            get { return this.m_eMethodName; }
            set { this.m_eMethodName = value; }
        }

        /* Métodos. */
        public object this[string propId]
        {
            get 
            {
                // Reads a public property by its exact name through reflection, which lets the
                // dispatcher fetch Body or ParamList through the base type. A name that the
                // runtime type lacks makes GetProperty return null, and the call then throws
                // NullReferenceException.
                return this.GetType().GetProperty(propId).GetValue(this, null);
            }
        }
    }
}
