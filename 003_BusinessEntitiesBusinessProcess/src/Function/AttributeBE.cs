/*
 * An id/value attribute with an optional binary extended value, shaped for XmlSerializer: the
 * XmlRoot and XmlElement attributes fix the element names it reads and writes, and [Serializable]
 * lets its private fields be serialized as a binary graph.
 */
using System;
using System.Xml.Serialization;

namespace BusinessEntities.BusinessProcess.Function
{
    [Serializable()]
    [XmlRoot(ElementName = "Attribute", IsNullable = false, Namespace = "http://jalrevik.com/JalrevikCQ/Definition/Attribute/")]

    public class AttributeBE
    {
        private string m_szId;
        private string m_szValue;
        private AttributeExtendedValueBE m_AtrExtValue;

        [XmlElement(ElementName = "AtrId", IsNullable = false, Type = typeof(string))]
        public string Id
        {
            get { return m_szId; }
            set { m_szId = value; }
        }


        [XmlElement(ElementName = "AtrValue", IsNullable = false, Type = typeof(string))]
        public string Value
        {
            get { return m_szValue; }
            set { m_szValue = value; }
        }

        /// <summary>
        /// Because IsNullable is false, a null extended value is left out of the XML instead of
        /// being written as a nil element.
        /// </summary>
        [XmlElement(ElementName = "AttributeExtendedValue", IsNullable = false, Type = typeof(AttributeExtendedValueBE))]
        public AttributeExtendedValueBE AtrExtValue
        {
            get { return m_AtrExtValue; }
            set { m_AtrExtValue = value; }
        }

        #region Methods

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading XML.
        /// </summary>
        public AttributeBE() { }

        /// <summary>
        /// Sets only the id and the value; AtrExtValue stays null.
        /// </summary>
        public AttributeBE(string pszId, string pszValue)
        {
            m_szId = pszId;
            m_szValue = pszValue;
        }

        #endregion
    }
}
