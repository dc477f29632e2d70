/*
 * Resolves a method name to a class method described in an XML mapper file and calls it by
 * reflection, returning the result as a string. The static constructor loads the mapper once from
 * the Resources folder under the application base directory, and every Reflect call reads it.
 * Reflect splits the name into a group and a method and rejects inactive services or methods
 * through Engine. It then loads the mapped assembly and class, builds arguments from the
 * ParamList, invokes the method and converts whatever it returns to text.
 */
namespace JALREVIK.BPMSuite.Designer.Services.QuaroRex.Components
{
    using System;
    using System.Xml;
    using System.Reflection;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.OleDb;
    using Elrevio.LorneZa.Helpers.Serialization;
    using JALREVIK.BPMSuite.Services.ServicesControlPanelInterface;

    public class BPRESI
    {
        #region Properties
        /// <summary>
        /// Mapper document shared by all calls; Reflect reads Group elements by id, each holding
        /// Method entries with assembly, class and method attributes and Param children.
        /// </summary>
        private static XmlDocument m_xMapper = null;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Runs once, before the type is first used; if the mapper file cannot be loaded the type
        /// fails to initialize and every later Reflect call throws.
        /// </summary>
        static BPRESI()
        {
            m_xMapper = new XmlDocument();
            m_xMapper.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\PBREI.mapper");
        }
        #endregion Constructors

        #region Destructor
        ~BPRESI()
        {
            m_xMapper = null;
        }
        #endregion Destructor


        #region Public Methods
        /// <summary>
        /// Failures in the mapper, assembly, type or method lookup come back as exception text in
        /// the returned string; an inactive service or method, and any failure during or after
        /// invocation, throw instead.
        /// </summary>
        public static string Reflect(string pszMethod, ParamList poParams)
        {
            Assembly oAssembly;
            MethodInfo oMethodInfo;
            string szGroup = string.Empty;
            XmlNode xGroup;
            object oInstance;
            object[] oInvokeParams;
            object oResult;
            string szTemp = string.Empty;
            // Keeps the caller's full name, prefix included, for the availability check below,
            // while pszMethod is reduced to the bare method name.
            string szMethod = pszMethod;

            // An explicit "group|method" form takes precedence: "Common|GetList" gives group
            // "Common" and method "GetList", and any text after a second bar is ignored.
            if (pszMethod.IndexOf('|') >= 0)
            {
                szGroup = pszMethod.Split('|')[0];
                pszMethod = pszMethod.Split('|')[1];
            }
            else
            {
                if (pszMethod.StartsWith("BPDSynchronization"))
                {
                    szGroup = "BPDSynchronization";
                }
                else if (pszMethod.StartsWith("ProfInterface"))
                {
                    szGroup = "ProfInterface";
                }
                else if (pszMethod.StartsWith("BusinessRulesInterface"))
                {
                    szGroup = "BusinessRulesInterface";
                }
                else if (pszMethod.StartsWith("TypesRulesInterface"))
                {
                    szGroup = "TypesRulesInterface";
                }
                else if (pszMethod.StartsWith("ValuesInterface"))
                {
                    szGroup = "ValuesInterface";
                }
                else if (pszMethod.StartsWith("TypesAttributesInterface"))
                {
                    szGroup = "TypesAttributesInterface";
                }
                else
                {
                    szGroup = "Common";
                }

                // Known prefixes are stripped, so "ProfInterfaceGetUser" becomes method "GetUser"
                // in group "ProfInterface"; names with no known prefix keep their full text in
                // group "Common".
                if (!szGroup.Equals("Common"))
                {
                    pszMethod = pszMethod.Substring(szGroup.Length);
                }

            }
            // The check tests the original name, so "BPDSynchronization|Save" and
            // "BPDSynchronizationSave" are both checked against the designer service and all other
            // names against the business rules service, each time with the bare method name.
            if (szMethod.StartsWith("BPDSynchronization"))
            {
                szTemp = "El Servicio De Jalrevik BPMN Designer se encuentra Inactivo.";
                if (Engine.GetServiceState("Designer BPMN Service"))
                {
                    szTemp = "El Método '" + pszMethod + "' del servicio De Jalrevik BPMN Designer se encuentra Inactivo.";
                    if (!Engine.GetMethodState("Designer BPMN Service", pszMethod))
                    {
                        throw new Exception(szTemp);
                    }
                }
                else
                {
                    throw new Exception(szTemp);
                }
            }
            else
            {
                szTemp = "El Servicio De Jalrevik Business Rules se encuentra Inactivo.";
                if (Engine.GetServiceState("Business Rules Service"))
                {
                    szTemp = "El Método '" + pszMethod + "' del servicio De Jalrevik Business Rules se encuentra Inactivo.";
                    if (!Engine.GetMethodState("Business Rules Service", pszMethod))
                    {
                        throw new Exception(szTemp);
                    }
                }
                else
                {
                    throw new Exception(szTemp);
                }
            }

            

            // The group id and method name are placed directly into the XPath; when no group or
            // method entry matches, the selection is null and the exception raised below is
            // returned as text.
            xGroup = m_xMapper.SelectSingleNode(string.Format("/PBREI/Groups/Group[@id='{0}']", szGroup));
            try
            {
                oAssembly = Assembly.LoadWithPartialName(xGroup.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["assembly"].Value);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }

            try
            {
                Type[] oTypes = oAssembly.GetTypes();
                Type oTypeInstance = null;
                foreach (Type oTypeTemp in oTypes)
                {
                    // Takes the first type whose full name ends with a dot plus the mapped class
                    // name, so a class in any namespace matches; with no match oTypeInstance stays
                    // null and the failure is returned as text.
                    if (oTypeTemp.FullName.EndsWith(string.Format(".{0}", xGroup.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["class"].Value)))
                    {
                        oTypeInstance = oTypeTemp;
                        break;
                    }
                }
                // Assembly.CreateInstance needs a public parameterless constructor on the found
                // class.
                oInstance = oAssembly.CreateInstance(oTypeInstance.FullName);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }

            try
            {
                // The method is looked up by name alone, so an overloaded name raises an ambiguity
                // exception, which is returned as text.
                oMethodInfo = oInstance.GetType().GetMethod(xGroup.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["method"].Value);
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }

            // Arguments are placed by parameter position, and a parameter with no Param entry in
            // the mapper stays null; exceptions from here on are not caught and reach the caller.
            oInvokeParams = new object[oMethodInfo.GetParameters().Length];
            foreach (ParameterInfo piInfo in oMethodInfo.GetParameters())
            {
                XmlNode xParameter = xGroup.SelectSingleNode(string.Format("Methods/Method[@name='{0}']/Params/Param[@name='{1}']", pszMethod, piInfo.Name));
                if (xParameter != null)
                {
                    // A fromList of "null", in any letter case, passes null explicitly; otherwise
                    // the named ParamList value is converted to the type named by the cast
                    // attribute, which Type.GetType must resolve.
                    if (xParameter.Attributes["fromList"].Value.ToLower().Equals("null"))
                    {
                        oInvokeParams[piInfo.Position] = null;
                    }
                    else
                    {
                        oInvokeParams[piInfo.Position] = Convert.ChangeType(poParams[xParameter.Attributes["fromList"].Value], Type.GetType(xParameter.Attributes["cast"].Value));
                    }
                }
            }
            // Exceptions thrown inside the target method arrive wrapped in
            // TargetInvocationException.
            oResult = oMethodInfo.Invoke(oInstance, oInvokeParams);
            oInvokeParams = null;
            xGroup = null;
            oMethodInfo = null;
            oInstance = null;
            oAssembly = null;
            // Result types are matched exactly, so a DataTable subclass, or a number type other
            // than short, int and long (double, for example), falls through to the serializer at
            // the end.
            if (oResult == null)
            {
                return string.Empty;
            }
            else if (oResult.GetType() == typeof(DataTable))
            {
                // GetXml is a DataSet method, so the table is wrapped in a new DataSet to be
                // rendered.
                DataSet xDataSetResult = new DataSet();
                xDataSetResult.Tables.Add((DataTable)oResult);
                oResult = xDataSetResult.GetXml();
            }
            else if (oResult.GetType() == typeof(SqlDataReader) || oResult.GetType() == typeof(OleDbDataReader))
            {
                DataSet xDataSetResult = new DataSet();
                DataTable xDataTable = new DataTable();
                // Load reads the data reader to its end into the new table.
                xDataTable.Load((System.Data.IDataReader)oResult);
                xDataSetResult.Tables.Add(xDataTable);
                oResult = xDataSetResult.GetXml();
                xDataTable = null;
            }
            else if (oResult.GetType() == typeof(short) || oResult.GetType() == typeof(int) || oResult.GetType() == typeof(long) || oResult.GetType() == typeof(string) || oResult.GetType() == typeof(bool))
            {
                oResult = oResult.ToString();
            }
            else if (oResult is XmlNode || oResult is XmlNodeList)
            {
                // A node list becomes the outer XML of its nodes joined with no enclosing element.
                if (oResult is XmlNodeList)
                {
                    System.Text.StringBuilder sbNodes = new System.Text.StringBuilder();
                    foreach (XmlNode xNode in (XmlNodeList)oResult)
                    {
                        sbNodes.Append(xNode.OuterXml);
                    }
                    oResult = sbNodes.ToString();
                }
                else
                {
                    oResult = oResult.GetType().GetProperty("OuterXml").GetValue(oResult, null).ToString();
                }
            }
            else
            {
                try
                {
                    // Any other object goes through SerializationHelper, and a serialization
                    // failure returns the exception text as the result.
                    oResult = SerializationHelper.Serialize(oResult);
                }
                catch (Exception ex)
                {
                    oResult = ex.ToString();
                }
            }


            return oResult.ToString();
        }
        #endregion Public Methods
    }
}
