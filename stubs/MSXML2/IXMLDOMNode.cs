// Stand-in for Microsoft XML Core Services (MSXML2) interop: the IXMLDOMNode members the parts
// call (selectSingleNode, text, xml), carried by a wrapper over System.Xml's XmlNode.
using System.Xml;

namespace MSXML2
{
    public interface IXMLDOMNode
    {
        IXMLDOMNode selectSingleNode(string queryString);
        string text { get; }
        string xml { get; }
    }

    /// <summary>An IXMLDOMNode over a System.Xml node.</summary>
    public class XMLDOMNode : IXMLDOMNode
    {
        private readonly XmlNode m_oNode;

        public XMLDOMNode(XmlNode poNode)
        {
            m_oNode = poNode;
        }

        public IXMLDOMNode selectSingleNode(string queryString)
        {
            XmlNode oNode = m_oNode.SelectSingleNode(queryString);
            return oNode == null ? null : new XMLDOMNode(oNode);
        }

        public string text
        {
            get { return m_oNode.InnerText; }
        }

        public string xml
        {
            get { return m_oNode.OuterXml; }
        }
    }
}
