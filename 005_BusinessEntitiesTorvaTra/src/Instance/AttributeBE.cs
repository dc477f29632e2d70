/*
 * Represents one attribute as an id/value string pair plus an optional extended value, shaped for
 * XmlSerializer under the root element Attribute. The member attributes rename the properties to
 * the elements AtrId, AtrValue and AttributeExtendedValue. The extended value is written as a
 * nested element through the AttributeExtendedValueBE mapping.
 */
using System;
using System.Xml;

namespace BusinessEntities.TorvaTra.Instance
{
    [Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "Attribute", Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/", IsNullable = false)]
    public class AttributeBE
    {

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading XML.
        /// </summary>
        public AttributeBE() { }

        /// <summary>
        /// Leaves AtrExtValue null, so only AtrId and AtrValue are written for such an instance.
        /// </summary>
        public AttributeBE(string pszId, string pszValue)
        {
            m_szId = pszId;
            m_szValue = pszValue;
        }


        private string m_szId;
        private string m_szValue;
        private AttributeExtendedValueBE m_AtrExtValue;

        /// <summary>
        /// With IsNullable false, a null Id is omitted from the output rather than written as a nil
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "AtrId", IsNullable = false, Type = typeof(string))]
        public string Id
        {
            get { return m_szId; }
            set { m_szId = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "AtrValue", IsNullable = false, Type = typeof(string))]
        public string Value
        {
            get { return m_szValue; }
            set { m_szValue = value; }
        }

        /// <summary>
        /// The declared Type matches the property type AttributeExtendedValueBE, so
        /// XmlSerializer can build this mapping.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "AttributeExtendedValue", IsNullable = false, Type = typeof(AttributeExtendedValueBE))]
        public AttributeExtendedValueBE AtrExtValue
        {
            get { return m_AtrExtValue; }
            set { m_AtrExtValue = value; }
        }
    
    }
}
