using System.Xml;

namespace JALREVIK.BPMSuite.Common.Common
{
    /// <summary>
    /// Funciones de XML
    /// </summary>
    public class XMLFunctions
    {
        /// <summary>
        /// Hace un NODO XML a partir del xml
        /// </summary>
        public static XmlElement xmlMakeNode(string pXml)
        {
            // -----------------------------------------------------------------------------
            //  Create XMLDocument instance 
            // -----------------------------------------------------------------------------
            XmlDocument oDom = new XmlDocument();
            // Throws on malformed XML. The returned element stays owned by a new document, so it
            // has to be imported before another document can use it.
            oDom.LoadXml(pXml);
            return oDom.DocumentElement;
        }

        /// <summary>
        /// Dado un XML con >language X</language > recupera la descripcion de un lenguaje dado
        /// </summary>	
        public static string xmlLanguageGetOneDesc(string XML, string pstrLanguageId)
        {
            XmlDocument dom = new XmlDocument();
            dom.LoadXml(XML);
            return xmlLanguageGetOneDesc(dom, pstrLanguageId);
        }

        /// <summary>
        /// Dado un NODO con >language X</language > recupera la descripcion de un lenguaje
        /// </summary>
        public static string xmlLanguageGetOneDesc(XmlNode oNode, string pstrLanguageId)
        {
            // The id is pasted into the XPath as it is, so a quote inside it breaks the
            // expression. The "//" searches the whole document, not only below oNode.
            XmlNode oNodeLang = oNode.SelectSingleNode("//Language[LanguageId='" + pstrLanguageId + "']");

            // Fallback order: the requested language, then the one marked Default='1', then the
            // first Language in the document. Both branches of the inner if run the same query.
            if (oNodeLang == null)
            {
                oNodeLang = oNode.SelectSingleNode("//Language[Default='1']");
                if (oNodeLang == null)
                    if (oNode.ChildNodes.Count > 0)
                        oNodeLang = oNode.SelectSingleNode("//Language");
                    else
                        oNodeLang = oNode.SelectSingleNode("//Language");// if no exists take the first
            }

            // Returns "" when no Language matches or the match has no Description child.
            if ((oNodeLang != null) && (oNodeLang.SelectSingleNode("Description") != null))
                return oNodeLang.SelectSingleNode("Description").InnerText;
            return "";
        }

        /// <summary>
        /// Toma un Nodo contenedor y clona sus hijos a un nuevo nodo
        /// </summary>
        public static XmlNode CloneNode(XmlDocument oDom, XmlNode NodeToCopy, string NodeName)
        {
            // Creates the element in oDom so it can be appended there. The caller still has to
            // insert it.
            var xEl =
                oDom.CreateElement(NodeName);

            // Copies the children as markup, so the source node's own attributes are not carried
            // over. Namespace prefixes declared only on ancestors may fail to parse.
            xEl.InnerXml = NodeToCopy.InnerXml;
            return xEl;
        }

        /// <summary>
        /// Toma un string contenedor y lo asigna a un nuevo nodo
        /// </summary>
        public static XmlNode CloneNode(XmlDocument oDom, string NodeToCopy, string NodeName)
        {
            var xEl =
                oDom.CreateElement(NodeName);

            // The string has to be a well-formed XML fragment, or setting InnerXml throws.
            xEl.InnerXml = NodeToCopy;
            return xEl;
        }
    }
}
