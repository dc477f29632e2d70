/*
 * Builds a two-column table of language descriptions for a profile id by calling a COM component
 * through late binding. The text of the component's xml property is parsed into an XmlDocument,
 * and each Language element becomes one row. Exceptions reach the caller unchanged.
 */
using System;
using System.Xml;
using System.Data;

namespace Jalrevik.LngInterface
{
    public class Engine
    {
        public DataTable GetAllLanguages(string szPrfId)
        {
            object oObj, oDoc;
            DataTable m_oDT = null;
            XmlDocument m_oDom = null;
            try
            {
                oDoc = Microsoft.VisualBasic.Interaction.CreateObject("ProfLanguages.Engine");
                oObj = Microsoft.VisualBasic.Interaction.CreateObject("MSXML2.DOMDOCUMENT");
                // The method is resolved by name at run time, so a missing method or wrong
                // argument fails only here.
                oObj = oDoc.GetType().InvokeMember("LngGetAllByProfId", System.Reflection.BindingFlags.InvokeMethod, null, oDoc, new object[] { szPrfId });
                
                m_oDom = new XmlDocument();
                m_oDom.LoadXml(oObj.GetType().InvokeMember("xml", System.Reflection.BindingFlags.GetProperty, null, oObj, null).ToString());
                oObj = null;
                oDoc = null;

                m_oDT = new DataTable();
                m_oDT.Columns.Add("Image");
                m_oDT.Columns.Add("Description");
                // The // path matches Language elements at any depth; with none, the table is
                // returned empty.
                foreach (XmlNode lngNode in m_oDom.SelectNodes("//Language"))
                {
                    DataRow r = m_oDT.NewRow();
                    r["Image"] = "images/Language16.gif";
                    // A Language element without a Description child makes SelectSingleNode return
                    // null, and the InnerText access then throws.
                    r["Description"] = lngNode.SelectSingleNode("Description").InnerText;
                    m_oDT.Rows.Add(r);
                    r = null;
                }

                return m_oDT;
            }
            catch
            {
                throw;
            }
            finally
            {
                oObj = null;
                oDoc = null;
                // Nulling the local reference does not affect the table already returned; the caller
                // still holds its reference. Each call uses its own locals, so concurrent calls
                // do not overwrite each other.
                m_oDT = null;
                m_oDom = null;
                // Runs after both a return and a thrown exception, forcing a full collection on
                // every call.
                GC.Collect();
            }
        }
    }
}
