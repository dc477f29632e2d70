/*
 * Defines the extended value an attribute can carry: a content-type string and raw bytes,
 * serialized as ContentType and Data elements. Also declares an enum naming the kinds of data such
 * a value can hold.
 */
using System;

namespace BusinessEntities.TorvaTra.Instance
{

        [Serializable()]
        [System.Xml.Serialization.XmlRoot(ElementName = "AttributeExtendedValue", Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/AttributeExtendedValue", IsNullable = false)]
        public class AttributeExtendedValueBE
        {
            private string m_ContentType;
            private byte[] m_Data;

            [System.Xml.Serialization.XmlElement(ElementName = "ContentType", IsNullable = false, Type = typeof(string))]
            public string ContentType
            {
                get { return m_ContentType; }
                set { m_ContentType = value; }
            }

            /// <summary>
            /// XmlSerializer writes this byte array as base64 text inside the Data element.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "Data", IsNullable = false, Type = typeof(byte[]))]
            public byte[] Data
            {
                get { return m_Data; }
                set { m_Data = value; }
            }

        }

        /// <summary>
        /// Members take implicit values from zero in declaration order, so Binary is 0 and Boolean
        /// is 6.
        /// </summary>
        [Serializable()]
        public enum AttributeExtValDataType
        {
            Binary,
            String,
            Long,
            Integer,
            Double,
            DateTime,
            Boolean
        }

    
}
