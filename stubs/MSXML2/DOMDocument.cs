// Stand-in for Microsoft XML Core Services (MSXML2) COM class DOMDocument (ProgID MSXML2.DOMDocument):
// the members its callers use (loadXML, documentElement, firstChild, xml, text, selectSingleNode:
// 072 GetIXMLDomNode, 090, the robot scripts of 064), over System.Xml's XmlDocument.
using System.Runtime.InteropServices;
using System.Xml;

namespace MSXML2
{
    [ComVisible(true)]
    [ProgId("MSXML2.DOMDocument")]
    public class DOMDocument : IXMLDOMNode
    {
        private XmlDocument m_oDoc = new XmlDocument();

        /// <summary>Parses the text into the document; false when it is not well-formed XML.</summary>
        public bool loadXML(string bstrXML)
        {
            XmlDocument oDoc = new XmlDocument();
            try { oDoc.LoadXml(bstrXML); }
            catch (XmlException) { m_oDoc = new XmlDocument(); return false; }
            m_oDoc = oDoc;
            return true;
        }

        public IXMLDOMNode documentElement
        {
            get { return m_oDoc.DocumentElement == null ? null : new XMLDOMNode(m_oDoc.DocumentElement); }
        }

        public IXMLDOMNode firstChild
        {
            get { return m_oDoc.FirstChild == null ? null : new XMLDOMNode(m_oDoc.FirstChild); }
        }

        public IXMLDOMNode selectSingleNode(string queryString)
        {
            return new XMLDOMNode(m_oDoc).selectSingleNode(queryString);
        }

        public string text { get { return m_oDoc.InnerText; } }

        public string xml { get { return m_oDoc.OuterXml; } }
    }
}
