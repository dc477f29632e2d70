/*
 * Fetches a function definition as XML through a ComApplication object and turns its attribute
 * nodes into a list of FncAttribute values. GetFncAttributes calls GetOneNode, loads the returned
 * string into an XmlDocument and builds one FncAttribute per Definition/Attributes/Attribute node.
 * The working objects live in [ThreadStatic] fields, so each thread has its own copies, and each
 * method sets them to null in its finally block whether it returns or throws.
 */
using System;
using System.Collections.Generic;
using JALREVIK.BPMSuite.Utils.Reflection;
using Jalrevik.DigitalGate.CnnManager.Structs;
using System.Xml;

namespace Jalrevik.DigitalGate.CnnManager.Business
{
    public class General
    {
        [ThreadStatic]
        private static object m_oResult;
        [ThreadStatic]
        private static XmlDocument m_oDom;
        [ThreadStatic]
        private static ComApplication m_oCFInterface;
        [ThreadStatic]
        private static List<FncAttribute> m_lstFnc;

        #region Methods

        public static string GetOneNode(int iFncId)
        {
            try
            {
                m_oCFInterface = new ComApplication("CnnFncInterface.Engine");

                m_oResult = m_oCFInterface.InvokeObject("GetOneNode", new object[] { iFncId });

                // The result's xml property is read by late-bound reflection; ToString throws if
                // the result or the property value is null.
                return m_oResult.GetType().InvokeMember("xml", System.Reflection.BindingFlags.GetProperty, null, m_oResult, null).ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                m_oCFInterface = null;
                m_oResult = null;
            }
        }

        public static List<FncAttribute> GetFncAttributes(int iFncId)
        {
            try
            {
                m_oDom = new XmlDocument();

                m_oDom.LoadXml(GetOneNode(iFncId));

                m_lstFnc = new List<FncAttribute>();

                foreach (XmlNode m_oNodo in m_oDom.SelectNodes("//Definition/Attributes/Attribute"))
                {
                    int m_iLength = 0;
                    // A missing MaxLenght node throws here, while a non-numeric value leaves the
                    // length at 0; for example "40" gives 40, and "abc" or "0" gives 0, which the
                    // next statement stores as 255.
                    if (!int.TryParse(m_oNodo.SelectSingleNode("Properties/MaxLenght").InnerText, out m_iLength))
                        m_iLength = 0;

                    // A missing AtrId, Description/Text or DataType node makes SelectSingleNode
                    // return null, and reading InnerText then throws.
                    m_lstFnc.Add(new FncAttribute(m_oNodo.SelectSingleNode("AtrId").InnerText, m_oNodo.SelectSingleNode("Description/Text").InnerText,
                        m_oNodo.SelectSingleNode("Properties/DataType").InnerText, m_iLength == 0 ? 255 : m_iLength ));
                }

                return m_lstFnc;
            }
            catch
            {
                throw;
            }
            finally
            {
                m_oDom = null;
                m_lstFnc = null;
            }
        }

        #endregion
    }
}
