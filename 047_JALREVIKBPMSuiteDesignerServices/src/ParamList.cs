namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Parameter bag kept as XML under a ParamList root. Each parameter is a child element named
    /// after it, with a Type attribute holding the CLR namespace and name and the value in CDATA.
    /// Add("id", 5) gives &lt;id Type="System.Int32"&gt;&lt;![CDATA[5]]&gt;&lt;/id&gt;.
    /// </summary>
    public class ParamList
    {
        #region Properties

        private XmlDocument m_xmlParamList = null;
        private XmlNode m_xmlNod = null;

        #endregion Properties

        #region Constructors
        public ParamList()
        {
            m_xmlParamList = new XmlDocument();
            m_xmlParamList.LoadXml("<ParamList />");
        }

        /// <summary>
        /// The root must be the first child, so XML starting with a declaration or a comment is
        /// rejected. Null input and every parse error end in the same "Invalid XML ParamList"
        /// exception.
        /// </summary>
        public ParamList(string pszXmlParamList)
        {
            m_xmlParamList = new XmlDocument();
            // No resolver, so external entities and DTDs are not fetched while loading.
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
        #endregion Constructors

        #region Destructor
        ~ParamList()
        {
            m_xmlParamList = null;
        }
        #endregion Destructor

        #region Private Methods
        /// <summary>
        /// The name is evaluated as a relative XPath against the root's children, so it must also
        /// be a valid element name for Add to create.
        /// </summary>
        private bool ExistNode(string pszParamName)
        {
            return (m_xmlParamList.FirstChild.SelectSingleNode(pszParamName) != null);
        }

        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Metodo que agrega un tipo int a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="piParamValue"></param>
        public void Add(string pszParamName, int piParamValue)
        {
            Add(pszParamName, piParamValue.ToString(), typeof(int));
        }

        /// <summary>
        /// Metodo que agrega un tipo long a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="plParamValue"></param>
        public void Add(string pszParamName, long plParamValue)
        {
            Add(pszParamName, plParamValue.ToString(), typeof(long));
        }

        /// <summary>
        /// Metodo que agrega un tipo float a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="pfParamValue"></param>
        public void Add(string pszParamName, float pfParamValue)
        {
            // Values are written with the current culture and read back by ChangeType with the
            // current culture. Writing and reading under cultures with different decimal
            // separators can fail or change the value.
            Add(pszParamName, pfParamValue.ToString(), typeof(float));
        }

        /// <summary>
        /// Metodo que agrega un tipo short a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="psParamValue"></param>
        public void Add(string pszParamName, short psParamValue)
        {
            Add(pszParamName, psParamValue.ToString(), typeof(short));
        }

        /// <summary>
        /// Metodo que agrega un tipo double a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="pdParamValue"></param>
        public void Add(string pszParamName, double pdParamValue)
        {
            Add(pszParamName, pdParamValue.ToString(), typeof(double));
        }

        /// <summary>
        /// Metodo que agrega un tipo bool a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName"></param>
        /// <param name="pdParamValue"></param>
        public void Add(string pszParamName, bool pdParamValue)
        {
            // Stored as "True" or "False", which ChangeType parses back.
            Add(pszParamName, pdParamValue.ToString(), typeof(bool));
        }

        /// <summary>
        /// Metodo que agrega un tipo XmlNode a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName">Nombre del parametro.</param>
        /// <param name="pxnParamValue">Valor del parametro.</param>
        public void Add(string pszParamName, XmlNode pxnParamValue)
        {
            Add(pszParamName, pxnParamValue, typeof(XmlNode));
        }

        /// <summary>
        /// Node markup is stored as Base64 of UTF-8 bytes, so text containing "]]&gt;" cannot break
        /// the CDATA section.
        /// </summary>
        private void Add(string pszParamName, XmlNode pxnParamValue, Type ptType)
        {
            MemoryStream oMemoryStream = new MemoryStream();
            StreamWriter oWriter = new StreamWriter(oMemoryStream);
            oWriter.Write(pxnParamValue.OuterXml);
            // Flush must come before ToArray, or buffered text is missing from the bytes.
            oWriter.Flush();
            Add(pszParamName, Convert.ToBase64String(oMemoryStream.ToArray()), ptType);
            oWriter.Close();
            oMemoryStream.Close();
            oMemoryStream = null;
        }

        /// <summary>
        /// Metodo que agrega un tipo XmlDocument a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName">Nombre del parametro.</param>
        /// <param name="pxdParamValue">Valor del parametro.</param>
        public void Add(string pszParamName, XmlDocument pxdParamValue)
        {
            // Only the root element is kept, so the declaration and anything outside the root are
            // lost. A document without a root throws.
            Add(pszParamName, pxdParamValue.DocumentElement, typeof(XmlDocument));
        }

        /// <summary>
        /// Metodo que agrega un tipo string a la lista de parametros de entrada.
        /// </summary>
        /// <param name="pszParamName">Nombre del parametro.</param>
        /// <param name="pszParamValue">Valor del parametro.</param>
        public void Add(string pszParamName, string pszParamValue)
        {
            Add(pszParamName, pszParamValue, typeof(string));
        }

        /// <summary>
        /// Re-adding a name replaces its value and type, and moves the element to the end of the
        /// list.
        /// </summary>
        private void Add(string pszParamName, string pszParamValue, Type ptType)
        {
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);
                m_xmlParamList.FirstChild.RemoveChild(m_xmlNod);
            }
            else
            {
                m_xmlNod = m_xmlParamList.CreateElement(pszParamName);
            }
            // Clears both the old Type attribute and the old value of a reused node.
            m_xmlNod.RemoveAll();
            m_xmlNod.Attributes.Append(m_xmlParamList.CreateAttribute("Type")).Value = string.Format("{0}.{1}", ptType.Namespace, ptType.Name);
            m_xmlNod.AppendChild(m_xmlParamList.CreateCDataSection(pszParamValue));
            m_xmlParamList.FirstChild.AppendChild(m_xmlNod);
        }

        /// <summary>
        /// Returns null for an absent name.
        /// </summary>
        public object this[string pszParamName]
        {
            get { return Get(pszParamName); }
        }

        /// <summary>
        /// Metodo que obtiene el valor de un parametro especifico.
        /// </summary>
        /// <param name="pszParamName">Nombre del parametro a obtener.</param>
        /// <returns>El parametro de salida.</returns>
        public object Get(string pszParamName)
        {
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);

                // The XML types are matched before Type.GetType because that call cannot resolve
                // "System.Xml.XmlNode" by this short name and would return null.
                if (m_xmlNod.Attributes["Type"].Value.Equals(
                        string.Format("{0}.{1}",
                                typeof(XmlNode).Namespace,
                                typeof(XmlNode).Name)))
                {
                    return GetXmlNode(m_xmlNod.InnerText);
                }
                else if (m_xmlNod.Attributes["Type"].Value.Equals(
                        string.Format("{0}.{1}",
                                typeof(XmlDocument).Namespace,
                                typeof(XmlDocument).Name)))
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
        /// Metodo para obtener un Objeto de tipo XmlDocument a partir de un string.
        /// </summary>
        /// <param name="pszValue">Cadena en formato Base64 que contiene la informacion del XmlNode.</param>
        /// <returns>El Objeto XmlDocument</returns>
        public XmlDocument GetXmlDocument(string pszValue)
        {
            // StreamReader defaults to UTF-8, matching the encoding Add writes.
            MemoryStream oMemoryStream = new MemoryStream(Convert.FromBase64String(pszValue));
            StreamReader oStreamReader = new StreamReader(oMemoryStream);
            XmlDocument xdDocument = new XmlDocument();
            xdDocument.XmlResolver = null;
            xdDocument.LoadXml(oStreamReader.ReadToEnd());
            oStreamReader.Close();
            oMemoryStream.Close();
            oStreamReader = null;
            return xdDocument;
        }

        /// <summary>
        /// Metodo para obtener un Objeto de tipo XmlNode a partir de un string.
        /// </summary>
        /// <param name="pszValue">Cadena en formato Base64 que contiene la informacion del XmlNode.</param>
        /// <returns>El Objeto XmlNode</returns>
        public XmlNode GetXmlNode(string pszValue)
        {
            // The node belongs to a new document and must be imported before being inserted into
            // another one.
            return GetXmlDocument(pszValue).FirstChild;
        }

        /// <summary>
        /// Metodo que elimina un parametro de entrada.
        /// </summary>
        /// <param name="pszParamName">Nombre del parametro.</param>
        public void Remove(string pszParamName)
        {
            // Removing an absent name does nothing.
            if (ExistNode(pszParamName))
            {
                m_xmlNod = m_xmlParamList.FirstChild.SelectSingleNode(pszParamName);
                m_xmlParamList.FirstChild.RemoveChild(m_xmlNod);
            }
        }

        /// <summary>
        /// The output can be fed back to the string constructor.
        /// </summary>
        public override string ToString()
        {
            return m_xmlParamList.OuterXml;
        }
        #endregion Public Methods

        public static ParamList GetParamList(string pszXmlParamList)
        {
            return new ParamList(pszXmlParamList);
        }
    }

}
