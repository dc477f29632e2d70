using System.Xml;

namespace BusinessLogic.Common.Helpers
{
    /// <summary>
    /// Typed reads of the child values of a definition node; a missing or empty node reads as
    /// the type's default.
    /// </summary>
    public class XmlNodeHelper
    {
        private readonly XmlNode m_Node;

        public XmlNodeHelper(XmlNode poNode)
        {
            m_Node = poNode;
        }

        public string ReadText(string pszXPath)
        {
            XmlNode oNode = m_Node == null ? null : m_Node.SelectSingleNode(pszXPath);
            return oNode == null ? string.Empty : oNode.InnerText;
        }

        public int ReadInt(string pszXPath)
        {
            int iValue;
            int.TryParse(ReadText(pszXPath).Trim(), out iValue);
            return iValue;
        }

        /// <summary>
        /// "1" and "true" (any case) are true.
        /// </summary>
        public bool ReadBoolean(string pszXPath)
        {
            string szValue = ReadText(pszXPath).Trim();
            return szValue == "1" || szValue.ToLowerInvariant() == "true";
        }

        /// <summary>
        /// The Language child of a Languages node whose LanguageId is the one asked for; else the
        /// one marked Default = 1; else the first one.
        /// </summary>
        public XmlNode LanguageGetOne(string pszLanguageId)
        {
            if (m_Node == null)
                return null;
            foreach (XmlNode oLanguage in m_Node.SelectNodes("Language"))
            {
                XmlNode oId = oLanguage.SelectSingleNode("LanguageId");
                if (oId != null && oId.InnerText == (pszLanguageId ?? ""))
                    return oLanguage;
            }
            return m_Node.SelectSingleNode("Language[Default='1']") ?? m_Node.SelectSingleNode("Language");
        }
    }
}
