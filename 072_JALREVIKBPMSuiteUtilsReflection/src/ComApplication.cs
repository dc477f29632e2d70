using System;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;

using JALREVIK.BPMSuite.Common.Entities.LogEntity;
using Exception = System.Exception;

namespace JALREVIK.BPMSuite.Utils.Reflection
{
    public class ComApplication
    {
        #region Variables
        private object m_oCom;
        private Type m_oLastInvokedMemberType;
        private bool m_bRethrowException;
        #endregion

        #region Properties
        public Type LastInvokedMemberType { get { return m_oLastInvokedMemberType; } }
        /// <summary>
        /// This applies only to method calls made through InvokeObject and its wrappers. Property
        /// access always swallows failures.
        /// </summary>
        public bool RethrowException { get { return m_bRethrowException; } set { m_bRethrowException = value; } }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of <see cref="ComApplication"/> and its underyling COM component for a specified Application that was identified by its Programmatic Identifier (ProgID).
        /// </summary>
        /// <param name="pszAppId">The ProgID of the application as defined in the Windows Registry</param>
        public ComApplication(String pszAppId)
        {
            // Created by ProgID through the VB runtime (there is no COM registry under Mono: it
            // finds the class whose [ProgId] or full name fits). An unknown ProgID throws before
            // the object exists.
            try
            {
                m_oCom = Microsoft.VisualBasic.Interaction.CreateObject(pszAppId);
            }
            catch (Exception)
            {
                // A web application's bin assemblies are shadow-copied one to a folder, where the
                // VB runtime's file search does not see them: a loaded assembly's class takes it.
                Type oType = LoadedProgIdType(pszAppId);
                if (oType == null)
                    throw;
                m_oCom = Activator.CreateInstance(oType);
            }
        }

        private static Type LoadedProgIdType(String pszAppId)
        {
            foreach (Assembly oAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (oAssembly.IsDynamic || oAssembly.GlobalAssemblyCache)
                    continue;
                Type[] aTypes;
                try { aTypes = oAssembly.GetTypes(); }
                catch (ReflectionTypeLoadException oEx) { aTypes = oEx.Types; }
                foreach (Type oType in aTypes)
                {
                    ProgIdAttribute oProgId = oType == null || !oType.IsClass || oType.IsAbstract ? null
                        : (ProgIdAttribute)Attribute.GetCustomAttribute(oType, typeof(ProgIdAttribute), false);
                    if (oProgId != null && string.Equals(oProgId.Value, pszAppId, StringComparison.OrdinalIgnoreCase))
                        return oType;
                }
            }
            return null;
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread at an unpredictable time. Until then the COM
        /// reference stays held, because the class offers no explicit release.
        /// </summary>
        ~ComApplication()
        {
            if (m_oCom != null && Marshal.IsComObject(m_oCom))
                Marshal.ReleaseComObject(m_oCom);
        }
        #endregion

        #region Method Invokation

        /// <summary>
        /// Invokes a method of a Com Object
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <returns>The object that resulted after the method was invoked</returns>
        public object InvokeObject(String pszMethodName)
        {
            return InvokeObject(pszMethodName, null);
        }


        /// <summary>
        /// Invokes a method of a Com Object
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <param name="poParams">The parameters to be passed to the method as an Array of Objects</param>
        /// <returns>The object that resulted after the method was invoked</returns>
        public object InvokeObject(String pszMethodName, params object[] poParams)
        {
            object oReturn;

            try
            {
                // Late binding goes through the runtime type of the COM wrapper, so the name is
                // resolved on the component at call time and a misspelled name fails only here.
                oReturn = m_oCom.GetType().InvokeMember(pszMethodName, BindingFlags.InvokeMethod, null, m_oCom, poParams);

                // A method that returns nothing yields an empty string rather than null, so null
                // from this method only ever means a failure that was logged and not rethrown.
                if (oReturn == null)
                    return string.Empty;

                // This is set only on a non-null result, so after a void call or a failure it
                // still holds the type from the previous successful call.
                m_oLastInvokedMemberType = oReturn.GetType();

                return oReturn;
            }
            catch (TargetInvocationException oEx)
            {
                // Reflection wraps exceptions raised inside the component, so the inner exception
                // is the one logged because it carries the component's own error.
                if (oEx.InnerException != null)
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx.InnerException, "InvokeMethod(string, object[]) :: ComApplication :: Jalrevik.Utils"));
                else
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx, "InvokeMethod(string, object[]) :: ComApplication :: Jalrevik.Utils"));

                // With RethrowException off, which is the default, callers see null and must check
                // for it.
                if (!RethrowException)
                    return null;

                // When rethrowing, the caller receives the component's exception rather than the
                // reflection wrapper.
                if (oEx.InnerException != null)
                    throw oEx.InnerException;
                throw oEx;
            }
            catch (Exception oEx)
            {
                // Binding failures such as an unknown member name or wrong argument count arrive
                // here without the reflection wrapper.
                if (oEx.InnerException != null)
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx.InnerException, "InvokeMethod(string, object[]) :: ComApplication :: Jalrevik.Utils"));
                else
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx, "InvokeMethod(string, object[]) :: ComApplication :: Jalrevik.Utils"));


                if (!RethrowException)
                    return null;

                // A bare throw keeps the original stack trace of the exception.
                throw;
            }
            finally
            {
                oReturn = null;
            }
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns a string
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <returns>The string that resulted after the method was invoked</returns>
        public string InvokeString(String pszMethodName)
        {
            return InvokeObject(pszMethodName, null).ToString();
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns a string
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <param name="poParams">The parameters to be passed to the method as an Array of Objects</param>
        /// <returns>The string that resulted after the method was invoked</returns>
        public string InvokeString(String pszMethodName, params object[] poParams)
        {
            return InvokeObject(pszMethodName, poParams).ToString();
        }
        /// <summary>
        /// Invokes a method of a Com Object that doesn't return anything
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        public void InvokeVoid(String pszMethodName)
        {
            InvokeVoid(pszMethodName, null);
        }
        /// <summary>
        /// Invokes a method of a Com Object that doesn't return anything
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <param name="poParams">The parameters to be passed to the method as an Array of Objects</param>
        public void InvokeVoid(String pszMethodName, params object[] poParams)
        {
            InvokeObject(pszMethodName, poParams);
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns an XML document
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <returns>The XML document that resulted after the method was invoked</returns>
        public XmlDocument InvokeXml(String pszMethodName)
        {
            return InvokeXml(pszMethodName, null);
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns an XML document
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <param name="poParams">The parameters to be passed to the method as an Array of Objects</param>
        /// <returns>The XML document that resulted after the method was invoked</returns>
        public XmlDocument InvokeXml(String pszMethodName, params object[] poParams)
        {
            // When the call fails and rethrowing is off, this is null, and the load below then
            // yields an empty document.
            object oObject = InvokeObject(pszMethodName, poParams);
            XmlDocument oXml = new XmlDocument();
            try
            {
                // The returned object is expected to expose an "xml" property with its serialized
                // markup. Any failure here, including a null or string result, leaves an empty
                // document instead of throwing.
                oXml.LoadXml(oObject.GetType().InvokeMember("xml", BindingFlags.GetProperty, null, oObject, null).ToString());
            }
            catch
            { }
            return oXml;
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns a DataTable
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <returns>The DataTable that resulted after the method was invoked</returns>
        public DataTable InvokeDataTable(String pszMethodName)
        {
            return InvokeDataTable(pszMethodName, null);
        }
        /// <summary>
        /// Invokes a method of a Com Object that returns a DataTable
        /// </summary>
        /// <param name="pszMethodName">The name of the Com Object's method</param>
        /// <param name="poParams">The parameters to be passed to the method as an Array of Objects</param>
        /// <returns>The DataTable that resulted after the method was invoked</returns>
        public DataTable InvokeDataTable(String pszMethodName, params object[] poParams)
        {
            // When the call fails and rethrowing is off, this is null, and the fill below then
            // yields an empty table.
            object oObject = InvokeObject(pszMethodName, poParams);
            // A component of the suite answers a DataTable as it is (Mono has no OleDb to read a
            // recordset).
            if (oObject is DataTable)
                return (DataTable)oObject;
            DataTable oDt = new DataTable();
            OleDbDataAdapter oOleDbDataAdapter = new OleDbDataAdapter();
            try
            {
                // The adapter reads an ADO Recordset or Record passed as an object. If the result
                // is not one of these, the table is returned empty with no columns.
                oOleDbDataAdapter.Fill(oDt, oObject);
            }
            catch { }
            finally
            {
                oOleDbDataAdapter = null;
                oObject = null;
            }
            return oDt;
        }

        #endregion

        #region Property Sets

        /// <summary>
        /// Invokes a property of a Com Object as a set method
        /// </summary>
        /// <param name="pszPropertyName">The name of the Com Object's property</param>
        /// <param name="pszValue">The parameter to be passed to the property as a string</param>
        public void SetProperty(String pszPropertyName, String pszValue)
        {
            try
            {
                // The value is always sent as a string, so the component has to accept or convert
                // text for this property. Failures are logged and never rethrown, whatever
                // RethrowException says.
                m_oCom.GetType().InvokeMember(pszPropertyName, BindingFlags.SetProperty, null, m_oCom, new object[] { pszValue });
            }
            catch (Exception oEx)
            {
                if (oEx.InnerException != null)
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx.InnerException, "SetProperty(string, string) :: ComApplication :: Jalrevik.Utils"));
                else
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx, "SetProperty(string, string) :: ComApplication :: Jalrevik.Utils"));
            }
        }
        /// <summary>
        /// Invokes a property of a Com Object as a get method
        /// </summary>
        /// <param name="pszPropertyName">The name of the Com Object's property</param>
        /// <returns>The object that resulted after the method was invoked</returns>
        public object GetPropertyValue(String pszPropertyName)
        {
            try
            {
                // A property that returns nothing gives null here, the same as a failure, unlike
                // InvokeObject, which returns an empty string.
                return m_oCom.GetType().InvokeMember(pszPropertyName, BindingFlags.GetProperty, null, m_oCom, null);
            }
            catch (Exception oEx)
            {
                if (oEx.InnerException != null)
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx.InnerException, "SetProperty(string, string) :: ComApplication :: Jalrevik.Utils"));
                else
                    LogManager.Engine.SendToMessageQueue(LogEntityHelper.Fill(oEx, "SetProperty(string, string) :: ComApplication :: Jalrevik.Utils"));

                return null;
            }
            finally
            {
            }
        }

        #endregion

        #region IXMLDOMNode implementations

        public static object GetIXMLDomNode(XmlNode oXml)
        {
            // A null node throws here, before any component is created.
            return GetIXMLDomNode(oXml.OuterXml);
        }
        public static object GetIXMLDomNode(String pszXml)
        {
            // A fresh parser component is created on every call. Its reference is released only
            // when this wrapper is finalized.
            ComApplication oDomDoc = new ComApplication("MSXML2.DOMDocument");
            try
            {
                oDomDoc.InvokeVoid("loadXML", pszXml);
                // This returns the first child of the parsed document, which is normally the root
                // element. If the markup has a declaration or comment before the root, that node
                // is returned instead. If the markup fails to parse, it is null.
                return oDomDoc.GetPropertyValue("firstChild");
            }
            catch { return null; }
            finally
            {
                oDomDoc = null;
            }
        }
        #endregion
    }
}
