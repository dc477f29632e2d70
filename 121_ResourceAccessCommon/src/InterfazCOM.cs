/*
 * Wraps one COM component, named at construction, and forwards each call's method name and
 * arguments to a ComApplication, passing the result straight back except in the XmlNode calls.
 */
using System.Data;
using System.Xml;
using JALREVIK.BPMSuite.Utils.Reflection;

namespace ResourceAccess.Common
{
    /// <summary>
    /// Access to COM's methods constructor.
    /// </summary>
    public  class InterfazCOM: IInterfazCOM
    {
        private ComApplication m_oCom;

        public InterfazCOM(string szComponente)
        {
            m_oCom = new ComApplication(szComponente);
        }
        public string InvokeString(string pszMethodName, params object[] poParams) => m_oCom.InvokeString(pszMethodName, poParams);
        /// <summary>
        /// Returns only the first child of the XmlDocument that ComApplication produces, unlike
        /// InvokeXmlDoc, which returns the whole document.
        /// </summary>
        public XmlNode InvokeXml(string pszMethodName) => m_oCom.InvokeXml(pszMethodName).FirstChild;
        public XmlNode InvokeXml(string pszMethodName, params object[] poParams) => m_oCom.InvokeXml(pszMethodName, poParams).FirstChild;
        public XmlDocument InvokeXmlDoc(string pszMethodName, params object[] poParams) => m_oCom.InvokeXml(pszMethodName, poParams);
        public DataTable InvokeDataTable(string pszMethodName, params object[] poParams) => m_oCom.InvokeDataTable(pszMethodName, poParams);
        public object InvokeObject(string pszMethodName, params object[] poParams) => m_oCom.InvokeObject(pszMethodName, poParams);
    }
}
