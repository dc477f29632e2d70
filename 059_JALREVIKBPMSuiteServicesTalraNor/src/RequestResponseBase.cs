/*
 * Base message for every request and response: it carries the method name and the caller's user id
 * and password, and its string indexer reads any public property by name through reflection.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    [Serializable]
    [DataContract]
    // The service contract's known types (IPDGS), also here: Mono's WCF reads them only from the type.
    [KnownType(typeof(InvokeRequest)), KnownType(typeof(InvokeResponse)), KnownType(typeof(InvokeSimpleRequest)), KnownType(typeof(InvokeSimpleResponse))]
    [XmlRoot(ElementName="RequestResponseBase", Namespace="http://jalrevik.example/svc/RequestResponseBase")]
    public class RequestResponseBase
    {
        private string m_szMethodName;
        [DataMember]
        [XmlElement(ElementName="MethodName", Type=typeof(string))]
        public string MethodName
        {
            get { return m_szMethodName; }
            set { m_szMethodName = value; }
        }

        private string m_szUsrId;
        /// <summary>
        /// Marked required, so a data-contract message without UsrId or UsrPwd fails to
        /// deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        [XmlElement(ElementName="UsrId", Type=typeof(string))]
        public string UsrId
        {
            get { return m_szUsrId; }
            set { m_szUsrId = value; }
        }

        private string m_szUsrPwd;
        [DataMember(IsRequired = true)]
        [XmlElement(ElementName="UsrPwd", Type=typeof(string))]
        public string UsrPwd
        {
            get { return m_szUsrPwd; }
            set { m_szUsrPwd = value; }
        }

        public object this[string propId]
        {
            // An unknown name makes GetProperty return null and this getter throw; the
            // dispatcher's request["ParamList"] therefore works only when the request's runtime
            // type has that property.
            get { return this.GetType().GetProperty(propId).GetValue(this, null); }
        }
    }
}
