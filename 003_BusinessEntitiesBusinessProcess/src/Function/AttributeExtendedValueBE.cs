/*
 * Binary payload for an attribute, paired with a ContentType string; AttributeBE holds it under
 * the element name AttributeExtendedValue.
 */
using System;
using System.Xml.Serialization;

namespace BusinessEntities.BusinessProcess.Function
{
    [Serializable()]
    [XmlRoot(ElementName = "AttributeExtendedValue", IsNullable = false, Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/AttributeExtendedValue")]
    public class AttributeExtendedValueBE
    {
        private string m_ContentType;
        private byte[] m_Data;

        [XmlElement(ElementName = "ContentType", IsNullable = false, Type = typeof(string))]
        public string ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }


        /// <summary>
        /// XmlSerializer writes a byte array as base64 text inside the Data element and reads it
        /// back the same way.
        /// </summary>
        [XmlElement(ElementName = "Data", IsNullable = false, Type = typeof(byte[]))]
        public byte[] Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
    }
}
