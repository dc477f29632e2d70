/*
 * Builds parameter-list XML one typed parameter at a time. The constructor starts an empty
 * ParamList root. Each public Add overload turns its value into text and hands it, with its .NET
 * type, to the private Add, which keeps one child element per name. ToString can be called at any
 * point and returns the document with every add made so far.
 */
using System;
using System.Xml;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>
    /// Client side of the Digital Gate service's parameter list: builds the
    /// &lt;ParamList&gt;&lt;Name Type="System.X"&gt;&lt;![CDATA[value]]&gt;&lt;/Name&gt;&lt;/ParamList&gt; text that
    /// the service's ParamList.GetParamList (059) reads back into typed values.
    /// </summary>
    public class ParamList
    {
        private readonly XmlDocument m_xmlParamList;

        public ParamList()
        {
            m_xmlParamList = new XmlDocument();
            m_xmlParamList.LoadXml("<ParamList />");
        }

        public void Add(string pszParamName, string pszParamValue) { Add(pszParamName, pszParamValue, typeof(string)); }
        public void Add(string pszParamName, int piParamValue) { Add(pszParamName, piParamValue.ToString(), typeof(int)); }
        public void Add(string pszParamName, long plParamValue) { Add(pszParamName, plParamValue.ToString(), typeof(long)); }
        public void Add(string pszParamName, bool pbParamValue) { Add(pszParamName, pbParamValue.ToString(), typeof(bool)); }
        public void Add(string pszParamName, double pdParamValue) { Add(pszParamName, pdParamValue.ToString(), typeof(double)); }

        /// <summary>A name added again replaces its earlier value.</summary>
        private void Add(string pszParamName, string pszParamValue, Type ptType)
        {
            // The name is used as an XPath relative to the root, so it finds a direct child of
            // that name. Removing that child first keeps one element per name, with the newest
            // value placed last.
            XmlNode xmlOld = m_xmlParamList.DocumentElement.SelectSingleNode(pszParamName);
            if (xmlOld != null)
            {
                m_xmlParamList.DocumentElement.RemoveChild(xmlOld);
            }
            // The name becomes the element name, so it must be a valid XML name, or CreateElement
            // throws an XmlException.
            XmlElement xmlNod = m_xmlParamList.CreateElement(pszParamName);
            // Namespace plus type name gives, for example, "System.Int32" for typeof(int) and
            // "System.Boolean" for typeof(bool).
            xmlNod.SetAttribute("Type", string.Format("{0}.{1}", ptType.Namespace, ptType.Name));
            xmlNod.AppendChild(m_xmlParamList.CreateCDataSection(pszParamValue));
            m_xmlParamList.DocumentElement.AppendChild(xmlNod);
        }

        public override string ToString()
        {
            return m_xmlParamList.OuterXml;
        }
    }
}
