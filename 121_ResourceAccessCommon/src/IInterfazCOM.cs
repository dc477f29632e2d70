using System.Data;
using System.Xml;

namespace ResourceAccess.Common
{
    /// <summary>
    /// COM methods
    /// </summary>
    public interface IInterfazCOM
    {
        /// <summary>
        /// Invoke a method into component/app
        /// </summary>
        /// <param name="pszMethodName">Method's name</param>
        /// <param name="poParams">Method's params</param>
        /// <returns></returns>
        object InvokeObject(string pszMethodName, params object[] poParams);
        /// <summary>
        /// Invoke a method into component/app to return a string
        /// </summary>
        /// <param name="pszMethodName">Method's name</param>
        /// <param name="poParams">Method's params</param>
        /// <returns></returns>
        string InvokeString(string pszMethodName, params object[] poParams);
        /// <summary>
        /// invoke a method into component/app to return a datatable
        /// </summary>
        /// <param name="pszMethodName">method's name</param>
        /// <param name="poParams">Method's params</param>
        /// <returns></returns>
        DataTable InvokeDataTable(string pszMethodName, params object[] poParams);
        /// <summary>
        /// Invoke a method into component/app to return a xmlNode
        /// </summary>
        /// <param name="pszMethodName">Method's name</param>
        /// <returns></returns>
        XmlNode InvokeXml(string pszMethodName);
        /// <summary>
        /// Invoke a method into component/app to return a xml
        /// </summary>
        /// <param name="pszMethodName">Methods's name</param>
        /// <param name="poParams">Method's params</param>
        /// <returns></returns>
        XmlNode InvokeXml(string pszMethodName, params object[] poParams);
        /// <summary>
        /// Invoke a method into component/app to return a xmlDoc
        /// </summary>
        /// <param name="pszMethodName">Method's name</param>
        /// <param name="poParams">Method's params</param>
        /// <returns></returns>
        XmlDocument InvokeXmlDoc(string pszMethodName, params object[] poParams);
    }
}
