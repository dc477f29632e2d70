/*
 * Carries out the operations the service exposes: a few are written as static methods here, and
 * every other name goes through Reflect, which resolves it against an XML mapper file loaded once
 * in the static constructor. Reflect splits the incoming name into a group and a method name, and
 * refuses the call if the service or that method is marked inactive. It then reads from the mapper
 * which assembly, class and method to load and which ParamList entries feed each parameter. It
 * creates an instance, invokes the method and turns the result into a string: data tables and
 * readers become DataSet XML, simple values their ToString text, XML nodes their markup, and
 * anything else serialized output.
 */
using System;
using System.Xml;
using System.Text;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;
using System.Data.OleDb;
using Elrevio.LorneZa.Helpers.Serialization;
using Jalrevik.UsrInterface;
using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

namespace JALREVIK.BPMSuite.Services.TalraNor.Components
{
    public class PDGS
    {
        #region Miembros privados
        /// <summary>
        /// Mapper document shared by every call; it holds Group elements with an id, each listing
        /// Method elements whose assembly, class and method attributes and Param children drive
        /// Reflect.
        /// </summary>
        private static XmlDocument m_xMapper;
        #endregion

        #region Constructores y destructores
        static PDGS()
        {
            m_xMapper = new XmlDocument();
            // The path is built from the application base directory, so the file must ship in its
            // Resources folder; if it is missing or malformed the static constructor throws and
            // every later use of the class fails with a type initialization error.
            m_xMapper.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\PDGS.mapper");
        }
        ~PDGS()
        {
            m_xMapper = null;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Metodo para cambiar la contraseña de un usuario.
        /// </summary>
        /// <param name="poParams">parámetros de entrada(usuario, contraseña)</param>
        /// <returns>mensaje de errores</returns>
        public static string UserChangePassword(ParamList poParams)
        {
            string szReturn = string.Empty;

            // A missing UserID or Password entry makes the indexer return null, so ToString throws
            // before any check runs.
            string szUsrId = poParams["UserID"].ToString().Trim();
            string szPassword = poParams["Password"].ToString().Trim();
            Engine oEngine = new Engine();
            // The update runs only when this validation result, trimmed, is empty; any other text
            // is returned unchanged to the caller as the error message.
            szReturn = oEngine.UsrValidatePassword(szUsrId, szPassword).Trim();

            if (szReturn == string.Empty)
            {
                Users oUsers = new Users();
                User oUser = new User();
                oUser.UsrId = szUsrId;
                oUsers.Add(oUser);
                // The update takes a collection, so a single User carrying only the id is wrapped
                // in one.
                szReturn = oEngine.UsrUpdatePassword(oUsers, szPassword, szUsrId);

                if (szReturn == "0")
                {
                    szReturn = string.Empty;
                }
                else
                {
                    // Codes 1 and 2 become readable messages; any other code is returned as it
                    // came, so callers see an empty string only for success.
                    switch (szReturn)
                    {
                        case "1":
                            szReturn = "The password can not be equal to the current password";
                            break;

                        case "2":
                            szReturn = "The password can not be equal to the old passwords";
                            break;
                    }
                }
            }
            return szReturn;
        }

        /// <summary>
        /// Metodo para obtener un usuario mediante su Id.
        /// </summary>
        /// <param name="poParams">parámetros de entrada(usuario)</param>
        /// <returns>usuario serializado</returns>
        public static string UserGetOne(ParamList poParams)
        {
            Users oUsers = new Engine().UsrGetOneUser(poParams["UserID"].ToString());
            // Before serialization the password field is replaced by the Base64 of its UTF-16
            // bytes, so "ab" (61 00 62 00) goes out as "YQBiAA=="; indexing [0] throws if the
            // lookup returns no user.
            oUsers[0].UsrPwd = Convert.ToBase64String(Encoding.Unicode.GetBytes(oUsers[0].UsrPwd));
            return SerializationHelper.Serialize(oUsers);
        }

        /// <summary>
        /// Metodo para obtener los derechos de un perfil
        /// </summary>
        /// <param name="poParams">parámetros de entrada(profId, grouId, itemId)</param>
        /// <returns>derechos de acceso del perfil</returns>
        public static string ProfileGetRight(ParamList poParams)
        {
            // All three ids are passed as strings; any missing entry throws on ToString.
            return new Jalrevik.ProfRights.Engine().USR_RGT_RgtGetAccessByPrf(poParams["ProfileID"].ToString(), poParams["GroupID"].ToString(), poParams["ItemID"].ToString());
        }

        /// <summary>
        /// Metodo para obtener la documentación de una actividad (027 BPInterface.Engine).
        /// </summary>
        /// <param name="poParams">parámetros de entrada(PngId, VersionId, ActId, LanguageId)</param>
        /// <returns>documentación serializada</returns>
        public static string BusinessProcessActivityDocumentationGetRtf(ParamList poParams)
        {
            // Convert.ToInt64 accepts the boxed number or numeric string a ParamList returns, and
            // a missing id entry is null and converts to 0; a missing LanguageId throws on
            // ToString.
            return SerializationHelper.Serialize(new JALREVIK.BPMSuite.Common.BPInterface.Engine().ActivityDocumentationGetRtf(Convert.ToInt64(poParams["PngId"]),
                Convert.ToInt64(poParams["VersionId"]), Convert.ToInt64(poParams["ActId"]), poParams["LanguageId"].ToString()));
        }

        /// <summary>
        /// Dispatches a method name that has no static counterpart here. Failures while loading the
        /// assembly, finding the class or getting the method are returned as the exception's text
        /// rather than thrown, so callers receive them in the response body; inactive services or
        /// methods and exceptions from the invoked method itself are thrown.
        /// </summary>
        public static string Reflect(string pszMethod, ParamList poParams)
        {
            Assembly oAssembly;
            MethodInfo oMethodInfo;
            XmlNode xnServices;
            XmlNode xnMethod;
            object oInstance;
            object[] oParams;
            object oReturn;
            string szGroup = string.Empty;
            string szMethod = string.Empty;

            #region Busco el grupo
            // A name such as "Sensors|Read" names the group explicitly; only the first two
            // pipe-separated parts are used.
            if (pszMethod.IndexOf('|') >= 0)
            {
                szGroup = pszMethod.Split('|')[0];
                pszMethod = pszMethod.Split('|')[1];
            }
            else
            {
                // Otherwise the group comes from a fixed prefix that is then stripped, so
                // "SensorsRead" becomes group Sensors, method Read; a name with none of these
                // prefixes falls into Common and keeps its full text.
                if (pszMethod.StartsWith("BusinessProcess"))
                {
                    szGroup = "BusinessProcess";
                }
                else if (pszMethod.StartsWith("Sensors"))
                {
                    szGroup = "Sensors";
                }
                else if (pszMethod.StartsWith("Catalogs"))
                {
                    szGroup = "Catalogs";
                }
                else if (pszMethod.StartsWith("DeepView"))
                {
                    szGroup = "DeepView";
                }
                else if (pszMethod.StartsWith("Jobs"))
                {
                    szGroup = "Jobs";
                }
                else
                {
                    szGroup = "Common";
                }

                if (!szGroup.Equals("Common"))
                {
                    pszMethod = pszMethod.Substring(szGroup.Length);
                }
            }
            #endregion
            
            #region Checkear consistencia del servicio y su método
            string szMsg = string.Empty;
            szMsg = "El servicio 'Digital Gate Service' se encuentra inactivo.";
            // The state checks use the method name after the prefix is removed, so the control
            // panel must list "Read", not "SensorsRead"; the service check comes first, and its
            // message is the one thrown when the whole service is off.
            if (ServicesControlPanelInterface.Engine.GetServiceState("Digital Gate Service"))
            {
                szMsg = "El método '" + pszMethod + "' del servicio 'Digital Gate Service' se encuentra inactivo.";

                if (!ServicesControlPanelInterface.Engine.GetMethodState("Digital Gate Service", pszMethod))
                {
                    throw new Exception(szMsg);
                }
            }
            else
            {
                throw new Exception(szMsg);
            }
            #endregion

            // An unknown group leaves this null, and the NullReferenceException from the next
            // lookup is returned as text by the catch below.
            xnServices = m_xMapper.SelectSingleNode(string.Format("/PDGS/Groups/Group[@id='{0}']", szGroup));

            #region Cargo la dll necesaria
            try
            {
                // The assembly attribute of the matching Method element is loaded by partial name.
                oAssembly = Assembly.LoadWithPartialName(xnServices.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["assembly"].Value);
            }
            catch (Exception oE)
            {
                return oE.ToString();
            }
            #endregion
				
            #region Cargo la clase desde el assembly
            try
            {
                Type[] oTypeArray = oAssembly.GetTypes();
                Type typeToLoad = null;

                // The first type whose full name ends with a dot followed by the class attribute
                // is chosen, so "Engine" matches "A.B.Engine" but not "A.BEngine"; if none
                // matches, CreateInstance receives a null type and the resulting exception is
                // returned as text.
                foreach (Type theType in oTypeArray)
                {
                    if (theType.FullName.EndsWith(string.Format(".{0}", xnServices.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["class"].Value)))
                    {
                        typeToLoad = theType;
                        break;
                    }
                }

                // The class needs a public parameterless constructor for this instance to be
                // created.
                oInstance = oAssembly.CreateInstance(typeToLoad.FullName);
            }
            catch (Exception oE)
            {
                return oE.ToString();
            }
            #endregion
			
            #region Cargo Metodo (Method)
            try
            {
                // The lookup is by name alone, so an overloaded method raises an ambiguous match
                // error, which is returned as text.
                oMethodInfo = oInstance.GetType().GetMethod(xnServices.SelectSingleNode(string.Format("Methods/Method[@name='{0}']", pszMethod)).Attributes["method"].Value);
            }
            catch (Exception oE)
            {
                return oE.ToString();
            }
	        #endregion

            #region Cargo Parámetros (Params)
            // Slots are indexed by parameter position; a parameter with no Param element in the
            // mapper stays null.
            oParams = new object[oMethodInfo.GetParameters().Length];
            foreach (ParameterInfo pi in oMethodInfo.GetParameters())
            {
                xnMethod = xnServices.SelectSingleNode(string.Format("Methods/Method[@name='{0}']/Params/Param[@name='{1}']", pszMethod, pi.Name));

                if (xnMethod != null)
                {
                    // A fromList of "null" in any case passes null without reading the list;
                    // otherwise fromList names the ParamList entry to read.
                    if (xnMethod.Attributes["fromList"].Value.ToLower().Equals("null"))
                    {
                        oParams[pi.Position] = null;
                    }
                    else
                    {
                        object oValue = poParams[xnMethod.Attributes["fromList"].Value];

                        if (oValue != null)
                        {
                            if (oValue.GetType() == typeof(string))
                            {
                                // A string entry spelled "null" in any case is also passed as
                                // null; other values go through as ParamList typed them and must
                                // match the parameter type, or Invoke throws.
                                if (!oValue.ToString().ToLower().Equals("null"))
                                {
                                    oParams[pi.Position] = poParams[xnMethod.Attributes["fromList"].Value];
                                }
                                else
                                {
                                    oParams[pi.Position] = null;
                                }
                            }
                            else
                            {
                                oParams[pi.Position] = poParams[xnMethod.Attributes["fromList"].Value];
                            }
                        }
                        else
                        {
                            oParams[pi.Position] = null;
                        }
                    }
                }
            }
	        #endregion

            #region Invoco el método
            // Exceptions from the target method arrive wrapped in a TargetInvocationException and
            // are not caught here.
            oReturn = oMethodInfo.Invoke(oInstance, oParams);

            oParams = null;
            xnServices = null;
            oMethodInfo = null;
            oInstance = null;
            oAssembly = null;
            #endregion
            
            #region Tratamiento del tipo de dato devuelto
	        if (oReturn == null)
            {
                return string.Empty;
            }

            // These are exact type comparisons, so subclasses of DataTable or other reader types
            // fall through to the serializer branch.
            if (oReturn.GetType() == typeof(DataTable))
            {
                DataSet oDS;

                oDS = new DataSet();
                // Adding to a new DataSet fails if the returned table already belongs to another
                // DataSet; GetXml then yields a DataSet element wrapping the table's rows.
                oDS.Tables.Add((DataTable)oReturn);

                oReturn = oDS.GetXml();
            }
            else if ((oReturn.GetType() == typeof(SqlDataReader)) || (oReturn.GetType() == typeof(OleDbDataReader)))
            {
                DataSet oDS;
                DataTable oDT;

                oDS = new DataSet();
                oDT = new DataTable();

                // The reader is read to the end into a fresh table, so the XML holds every row it
                // returned.
                oDT.Load((IDataReader)oReturn);
                oDS.Tables.Add(oDT);

                oReturn = oDS.GetXml();

                oDT = null;
            }
            else if ((oReturn.GetType() == typeof(short)) || (oReturn.GetType() == typeof(int)) || (oReturn.GetType() == typeof(long)) ||
                (oReturn.GetType() == typeof(string)) || (oReturn.GetType() == typeof(bool)))
            {
                // Booleans come out as "True" or "False".
                oReturn = oReturn.ToString();
            }
            else if ((oReturn is XmlNode) || (oReturn is XmlNodeList))
            {
                // Node lists are joined without a wrapping element, so two nodes give two sibling
                // fragments rather than one document.
                if (oReturn is XmlNodeList)
                {
                    System.Text.StringBuilder sbNodes = new System.Text.StringBuilder();
                    foreach (XmlNode xNode in (XmlNodeList)oReturn)
                        sbNodes.Append(xNode.OuterXml);
                    oReturn = sbNodes.ToString();
                }
                else
                    oReturn = oReturn.GetType().GetProperty("OuterXml").GetValue(oReturn, null).ToString();
            }
            else
            {
                // A serialization failure is not thrown: the exception's text becomes the result.
                try
                {
                    oReturn = SerializationHelper.Serialize(oReturn);
                }
                catch (Exception oE)
                {
                    oReturn = oE;
                }
            }
            #endregion

            return oReturn.ToString();
        }

        #endregion
    }
}
