/*
 * Holds named parameters as child elements of a ParamList XML root, each storing its value as
 * CDATA text and its .NET type as a Type attribute of the form Namespace.Name. The typed Add
 * overloads turn a value into text and call the shared string Add, which replaces any existing
 * entry of the same name. Get reads the text back and converts it to the recorded type, decoding
 * Base64 for XML values. ToString and the string constructor carry the list across the wire as
 * XML.
 */
using System;
using System.IO;
using System.Xml;

namespace JALREVIK.BPMSuite.Services.TalraNor
{
    public class ParamList
    {
        private XmlDocument m_xmlParamList;
        /// <summary>
        /// Scratch reference to the node that the current Add, Get or Remove call is working on.
        /// </summary>
        private XmlNode m_xmlNod;

        public ParamList()
        {
            m_xmlParamList = new XmlDocument();
            m_xmlParamList.LoadXml("<ParamList />");
        }

        /// <summary>
        /// The first node of the text must be the ParamList element, so a leading XML declaration
        /// or comment is rejected as well; any parse error is replaced by the same message.
        /// </summary>
        public ParamList(string pszXmlParamList)
        {
            m_xmlParamList = new XmlDocument();
            // With no resolver, DTDs and external entities in the incoming text are not fetched.
            m_xmlParamList.XmlResolver = null;
            try
            {
                m_xmlParamList.LoadXml(pszXmlParamList);

                if (!m_xmlParamList.FirstChild.Name.Equals("ParamList"))
                {
                    throw new Exception("Invalid XML ParamList");
                }
            }
            catch
            {
                throw new Exception("Invalid XML ParamList");
            }
        }

        ~ParamList()
        {
            m_xmlParamList = null;
        }

        private bool ExistNode(string pszParamName)
        {
            // The name is used as an XPath expression relative to the root, so it must be a valid
            // element name; the first match wins.
            return (m_xmlParamList.FirstChild.SelectSingleNode(pszParamName) != null);
        }

        #region Add
        public void Add(string pszParamName, int piParamValue)
        {
            Add(pszParamName, piParamValue.ToString(), typeof(int));
        }
        public void Add(string pszParamName, long plParamValue)
        {
            Add(pszParamName, plParamValue.ToString(), typeof(long));
        }
        /// <summary>
        /// Numbers, dates and booleans are written with current-culture ToString and read back with
        /// Convert.ChangeType under the current culture, so both ends need the same culture for
        /// values such as 1.5 or dates.
        /// </summary>
        public void Add(string pszParamName, float pfParamValue)
        {
            Add(pszParamName, pfParamValue.ToString(), typeof(float));
        }
        public void Add(string pszParamName, short psParamValue)
        {
            Add(pszParamName, psParamValue.ToString(), typeof(short));
        }
        public void Add(string pszParamName, double pdParamValue)
        {
            Add(pszParamName, pdParamValue.ToString(), typeof(double));
        }
        public void Add(string pszParamName, bool pdParamValue)
        {
            Add(pszParamName, pdParamValue.ToString(), typeof(bool));
        }
        public void Add(string pszParamName, DateTime pdParamValue)
        {
            Add(pszParamName, pdParamValue.ToString(), typeof(DateTime));
        }
        public void Add(string pszParamName, XmlNode pxnParamValue)
        {
            Add(pszParamName, pxnParamValue, typeof(XmlNode));
        }
        
        /// <summary>
        /// XML values are stored as Base64 of the node's markup, written through a UTF-8
        /// StreamWriter, which keeps the markup out of the list's own structure; Get reverses this
        /// through GetXmlDocument.
        /// </summary>
        private void Add(string pszParamName, XmlNode pxnParamValue, Type ptType)
        {
            MemoryStream oMS;
            StreamWriter oSW;

            oMS = new MemoryStream();
            oSW = new StreamWriter(oMS);
            oSW.Write(pxnParamValue.OuterXml);
            oSW.Flush();

            Add(pszParamName, Convert.ToBase64String(oMS.ToArray()), ptType);

            oSW.Close();
            oMS.Close();

            oMS = null;
        }
        public void Add(string pszParamName, XmlDocument pxdParamValue)
        {
            Add(pszParamName, (XmlNode)pxdParamValue, typeof(XmlDocument));
        }
        public void Add(string pszParamName, string pszParamValue)
        {
            Add(pszParamName, pszParamValue, typeof(string));
        }
        private void Add(string pszParamName, string pszParamValue, Type ptType)
        {
            // An existing entry is detached and reused, so adding a name again replaces its value
            // and type and moves it to the end of the list.
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);
                m_xmlParamList.FirstChild.RemoveChild(m_xmlNod);
            }
            else
            {
                m_xmlNod = m_xmlParamList.CreateElement(pszParamName);
            }

            // RemoveAll clears both the old attributes and the old content before the new type and
            // value are written.
            m_xmlNod.RemoveAll();
            // Example: Add("Id", 5) produces <Id Type="System.Int32"><![CDATA[5]]></Id>.
            m_xmlNod.Attributes.Append(m_xmlParamList.CreateAttribute("Type")).Value = string.Format("{0}.{1}", ptType.Namespace, ptType.Name);
            m_xmlNod.AppendChild(m_xmlParamList.CreateCDataSection(pszParamValue));
            m_xmlParamList.FirstChild.AppendChild(m_xmlNod);
        }
        #endregion

        public object this[string pszParamName]
        {
            get { return Get(pszParamName); }
        }

        /// <summary>
        /// Returns null when the name is absent. For the Id example, ChangeType("5", System.Int32)
        /// gives a boxed 5; a string entry comes back as its text, even "null". A Type attribute
        /// naming a type outside the core library resolves to null, and the conversion throws.
        /// </summary>
        public object Get(string pszParamName)
        {
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);

                if(m_xmlNod.Attributes["Type"].Value.Equals(string.Format("{0}.{1}",
                    typeof(XmlNode).Namespace, typeof(XmlNode).Name)))
                {
                    return GetXmlNode(m_xmlNod.InnerText);
                }
                if (m_xmlNod.Attributes["Type"].Value.Equals(string.Format("{0}.{1}",
                    typeof(XmlDocument).Namespace, typeof(XmlDocument).Name)))
                {
                    return GetXmlDocument(m_xmlNod.InnerText);
                }
                else
                {
                    return Convert.ChangeType(m_xmlNod.InnerText, Type.GetType(m_xmlNod.Attributes["Type"].Value));
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Expects Base64 of XML text; a StreamReader decodes the bytes and detects a byte order
        /// mark if one is present, and no resolver is used while parsing.
        /// </summary>
        public XmlDocument GetXmlDocument(string pszValue)
        {
            MemoryStream oMS;
            StreamReader oSR;
            XmlDocument oXD;

            oMS = new MemoryStream(Convert.FromBase64String(pszValue));
            oSR = new StreamReader(oMS);
            oXD = new XmlDocument();
            oXD.XmlResolver = null;
            oXD.LoadXml(oSR.ReadToEnd());

            oSR.Close();
            oMS.Close();

            oSR = null;

            return oXD;
        }

        public XmlNode GetXmlNode(string pszValue)
        {
            // Returns the first child of the parsed document, which for markup stored by
            // Add(XmlNode) is the node itself unless the text begins with a declaration or
            // comment.
            return GetXmlDocument(pszValue).FirstChild;
        }

        public void Remove(string pszParamName)
        {
            // Removing an absent name does nothing.
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);
                m_xmlParamList.FirstChild.RemoveChild(m_xmlNod);
            }
        }

        #region Share
        public override string ToString()
        {
            // The inverse of the string constructor: GetParamList(ToString()) rebuilds an equal
            // list.
            return m_xmlParamList.OuterXml;
        }

        public static ParamList GetParamList(string pszXmlParamList)
        {
            return new ParamList(pszXmlParamList);
        }
        #endregion
    }
}
