/*
 * Base message for Invoke and InvokeESB that holds the target MethodName; KnownType and XmlInclude
 * let both serializers read and write InvokeRequest and InvokeResponse in its place.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [DataContract]
    [KnownType(typeof(InvokeRequest))]
    [KnownType(typeof(InvokeResponse))]
    [XmlInclude(typeof(InvokeRequest))]
    [XmlInclude(typeof(InvokeResponse))]
    [XmlRoot(ElementName = "RequestResponseBase", Namespace = "http://bpm.example/svc/RequestResponseBase")]
    public class RequestResponseBase
    {
        private string m_eMethodName = null;

        [DataMember()]
        [XmlElement(ElementName = "MethodName", Type = typeof(string))]
        public string MethodName
        {
            get { return m_eMethodName; }
            set { m_eMethodName = value; }
        }

        /// <summary>
        /// Reads a public property by name through reflection and gives null when the runtime type
        /// lacks it, which is how Invoke tests a base-typed request for ParamList.
        /// </summary>
        public object this[string propId]
        {
            get { var prop = GetType().GetProperty(propId); return prop == null ? null : prop.GetValue(this, null); }
        }
    }
}
