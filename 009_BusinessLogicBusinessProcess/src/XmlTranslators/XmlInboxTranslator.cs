using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    /// <summary>
    /// Description: Clase que permite traducir XMLs de la entidad InboxBE a un objeto InboxBE y viceversa.
    /// </summary>
    /// <remarks>
    /// NOMBRE_APPLICACION:              Framework.NET
    /// CODIGO_MODULO:                   FRNT
    /// FECHA_CREACION:                  27/08/2014.
    /// DESCRIPCION:                     Clase que permite traducir XMLs de la entidad InboxBE a un objeto InboxBE y viceversa..
    /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
    /// BASE DE DATOS:                   N/A
    /// QUERYS INVOLUCRADAS:
    /// </remarks>
    public static class XmlInboxTranslator
    {
        /// <summary>
        /// Description: Método que llama a metodos privados con el objeto de crear casos para el inbox.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Método que llama a metodos privados con el objeto de crear casos para el inbox.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        public static InboxBE TranslateXml(XmlNode poInboxNode)
        {
            InboxBE oInboxBE = new InboxBE();
            // The XPath expressions start with //, so they search the whole owning document, not
            // just below poInboxNode.
            oInboxBE.Properties = TranslateXmlProperties(poInboxNode.SelectSingleNode("//Inbox/Properties"));
            oInboxBE.Instances = TranslateXmlInstances(poInboxNode.SelectSingleNode("//Inbox/Instances"));

            // Config is read after Properties has been created, because it is stored on that
            // object.
            oInboxBE.Properties.Config = TranslateXmlInboxConfig(poInboxNode.SelectSingleNode("//Inbox/Instances"));

            return oInboxBE;
        }

        /// <summary>
        /// Description: Método que obtiene el Inbox a través de un DataSet de resultados 
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  07/09/2014.
        /// DESCRIPCION:                     Método que obtiene el Inbox a través de un DataSet de resultados
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        public static InboxBE TranslateXmlInboxFromDataSet(DataSet poInboxNode, BPModeSearchBE pBPModeSearchBE)
        {
            InboxBE oInboxBE = new InboxBE();
            List<InboxInstanceBE> oListInstancesBE1 = new List<InboxInstanceBE>();
            InboxInstanceBE oInstanceBE;
            XmlDocument oDocXML = null;
            DateTime? dtmLog;

            dtmLog = null;
            oInboxBE.Properties = new InboxPropertiesBE();

            if (poInboxNode.Tables != null && poInboxNode.Tables.Count > 0)
            {
                // The header is read only if the first table has a non-empty first row; otherwise
                // Properties keeps its defaults.
                if (poInboxNode.Tables[0].Rows != null && poInboxNode.Tables[0].Rows.Count > 0 && poInboxNode.Tables[0].Rows[0].ItemArray != null && poInboxNode.Tables[0].Rows[0].ItemArray.Length > 0)
                {
                    oInboxBE.Properties.OrgId = poInboxNode.Tables[0].Rows[0]["OrgId"].ToString();
                    oInboxBE.Properties.UoId = poInboxNode.Tables[0].Rows[0]["UoId"].ToString();
                    oInboxBE.Properties.PrfId = poInboxNode.Tables[0].Rows[0]["PrfId"].ToString();

                    // This test is against C# null; a DBNull cell passes it and then fails
                    // Int32.Parse on its empty string.
                    if (poInboxNode.Tables[0].Rows[0]["PngId"] != null)
                        oInboxBE.Properties.PngId = Int32.Parse(poInboxNode.Tables[0].Rows[0]["PngId"].ToString());
                    else
                        oInboxBE.Properties.PngId = 0;

                    if (poInboxNode.Tables[0].Rows[0]["VersionId"] != null)
                        oInboxBE.Properties.VersionId = Int32.Parse(poInboxNode.Tables[0].Rows[0]["VersionId"].ToString());
                    else
                        oInboxBE.Properties.VersionId = 0;
                }

                foreach (DataRow _Row in poInboxNode.Tables[0].Rows)
                {
                    // In any mode other than All, only the first row for each InsId is kept.
                    // Exists scans the list, so cost grows with the square of the row count.
                    if (pBPModeSearchBE == BPModeSearchBE.FullSearch ||
                        !oListInstancesBE1.Exists(x => x.InsId == Int32.Parse(_Row["InsId"].ToString())))
                    {
                        oInstanceBE = new InboxInstanceBE();

                        oInstanceBE.ActId = Int32.Parse(_Row["ActId"].ToString());
                        oInstanceBE.Attributes = null;
                        oInstanceBE.Description = "";
                        // Due is false for an empty value or "0", and true for anything else.
                        oInstanceBE.Due = (string.IsNullOrEmpty(_Row["ISPADue"].ToString()) || _Row["ISPADue"].ToString() == "0") ? false : true;

                        // Reset for each row so an earlier row's due date never carries over.
                        dtmLog = null;

                        if (_Row["DueLog"] != DBNull.Value)
                        {
                            oDocXML = new XmlDocument();
                            // DueLog holds the XML as UTF-16 bytes, so it is decoded with
                            // Encoding.Unicode before loading.
                            oDocXML.LoadXml(System.Text.Encoding.Unicode.GetString((byte[])_Row["DueLog"]));

                            if (oDocXML.SelectSingleNode("DueLog/DueTime/DateValue") != null && oDocXML.SelectSingleNode("DueLog/DueTime/TimeValue") != null)
                            {
                                string strDate = oDocXML.SelectSingleNode("DueLog/DueTime/DateValue").InnerText;
                                string strTime = oDocXML.SelectSingleNode("DueLog/DueTime/TimeValue").InnerText;

                                decimal decDateTimeMerge = MergeDateTime(strDate, strTime);

                                // The merged number is an OLE Automation date: days in the integer
                                // part, day fraction after the point.
                                dtmLog = DateTime.FromOADate((double)decDateTimeMerge);
                            }
                        }

                        oInstanceBE.DueLog = dtmLog;

                        // The LockLog column is optional; when it exists and the cell is null, the
                        // case is marked unread. Otherwise IsUnRead keeps its default.
                        if (poInboxNode.Tables[0].Columns.Contains("LockLog") && _Row["LockLog"] == DBNull.Value)
                        {
                            oInstanceBE.IsUnRead = true;
                        }

                        oInstanceBE.From = new UserPropertiesBE()
                        {
                            UsrId = _Row["UsrId"].ToString()
                        };
                        oInstanceBE.InsId = Int32.Parse(_Row["InsId"].ToString());
                        oInstanceBE.ISPAState = byte.Parse(_Row["ISPAState"].ToString());
                        // Locked is true only for the exact string "1".
                        oInstanceBE.Locked = (_Row["ISPALock"].ToString() == "1" ? true : false);
                        oInstanceBE.LockedBy = new UserPropertiesBE()
                        {
                            UsrId = _Row["ISPAUsrIdLock"].ToString()
                        };
                        // An empty PngInsIdMonoInst maps to 0.
                        oInstanceBE.PngInsIdMonoInst = String.IsNullOrEmpty(_Row["PngInsIdMonoInst"].ToString()) ? 0 : Int32.Parse(_Row["PngInsIdMonoInst"].ToString());
                        // ISPADate goes through ToString and then DateTime.Parse, so the result
                        // depends on the current culture.
                        oInstanceBE.Started = DateTime.Parse(_Row["ISPADate"].ToString());
                        oInstanceBE.SubProId = Int32.Parse(_Row["ProId"].ToString());

                        oListInstancesBE1.Add(oInstanceBE);

                        oInstanceBE = null;
                    }
                }
            }

            oInboxBE.Instances = oListInstancesBE1;
            
            return oInboxBE;
        }

        /// <summary>
        /// Description: Método que obtiene la lista de atributos de una instancia a partir de un DataSet de resultados 
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  07/09/2014.
        /// DESCRIPCION:                     Método que obtiene la lista de atributos de una instancia a partir de un DataSet de resultados 
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        public static List<InboxAttributeBE> TranslateXmlInstAttributes(DataSet pdsInstAttributes)
        {
            List<InboxAttributeBE> oInboxAttributes = new List<InboxAttributeBE>();

            if (pdsInstAttributes.Tables != null && pdsInstAttributes.Tables.Count > 0)
            {
                InboxAttributeBE oAttribute;

                foreach (DataRow dr in pdsInstAttributes.Tables[0].Rows)
                {
                    oAttribute = new InboxAttributeBE();
                    oAttribute.Id = dr["AtrId"].ToString();
                    oAttribute.Value = dr["AtrValue"].ToString();
                    oInboxAttributes.Add(oAttribute);
                }
            }

            return oInboxAttributes;
        }

        /// <summary>
        /// Description: Crea el objeto InboxConfigBE a partir de un nodo XML.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Crea el objeto InboxConfigBE a partir de un nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static InboxConfigBE TranslateXmlInboxConfig(XmlNode xmlNode)
        {
            InboxConfigBE oInboxConfig = new InboxConfigBE();

            // A leading // searches the whole document, and only the first Item is used. Without
            // one, every visibility flag keeps its default.
            XmlNode xmlNodeConfig = xmlNode.SelectSingleNode("//Instance/Properties/InBoxConfig/Items/Item");

            if (xmlNodeConfig != null)
            {
                XmlNodeHelper xmlHelp = new XmlNodeHelper(xmlNodeConfig);

                oInboxConfig.FromIsVisible = xmlHelp.ReadBoolean("From/Visible");
                oInboxConfig.StartedIsVisible = xmlHelp.ReadBoolean("Started/Visible");
                oInboxConfig.DueIsVisible = xmlHelp.ReadBoolean("Due/Visible");
                oInboxConfig.InstanceIsVisible = xmlHelp.ReadBoolean("Instance/Visible");
                oInboxConfig.MonoInstanceButtonIsVisible = xmlHelp.ReadBoolean("MonoInstanceButton/Visible");
            }

            return oInboxConfig;
        }

        /// <summary>
        /// Description: Crea el objeto InboxPropertiesBE a partir de un nodo XML.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Crea el objeto InboxPropertiesBE a partir de un nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static InboxPropertiesBE TranslateXmlProperties(XmlNode xmlNode)
        {
            InboxPropertiesBE oInboxPropertiesBE = new InboxPropertiesBE();

            XmlNodeHelper xmlHelp = new XmlNodeHelper(xmlNode);
            // Paths start with //, so they match the first Properties element anywhere in the
            // document.
            oInboxPropertiesBE.PngId = xmlHelp.ReadInt("//Properties/PngId");
            oInboxPropertiesBE.VersionId = xmlHelp.ReadInt("//Properties/VersionId");
            oInboxPropertiesBE.PngDescription = xmlHelp.ReadText("//Properties/PngDescription");
            oInboxPropertiesBE.SubProId = xmlHelp.ReadInt("//Properties/SubProId");
            oInboxPropertiesBE.ActDescription = xmlHelp.ReadText("//Properties/ActDescription");
            oInboxPropertiesBE.ActExecutionType = xmlHelp.ReadText("//Properties/ActExecutionType");
            oInboxPropertiesBE.ActId = xmlHelp.ReadInt("//Properties/ActId");
            oInboxPropertiesBE.ActType = xmlHelp.ReadText("//Properties/ActType");
            oInboxPropertiesBE.OrgId = xmlHelp.ReadText("//Properties/OrgId");
            oInboxPropertiesBE.UoId = xmlHelp.ReadText("//Properties/UoId");
            oInboxPropertiesBE.PrfId = xmlHelp.ReadText("//Properties/PrfId");

            oInboxPropertiesBE.Pages = new InboxPagesInfoBE()
            {
                CurrentPage = xmlHelp.ReadInt("//Properties/Pages/CurrentPage"),
                ItemsCount = xmlHelp.ReadInt("//Properties/Pages/ItemsCount"),
                PagesCount = xmlHelp.ReadInt("//Properties/Pages/PagesCount"),
                RowsByPage = xmlHelp.ReadInt("//Properties/Pages/RowsByPage")
            };

            return oInboxPropertiesBE;
        }

        /// <summary>
        /// Description: Crea la lista de casos del inbox del nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static List<InboxInstanceBE> TranslateXmlInstances(XmlNode xmlNode)
        {
            List<InboxInstanceBE> oListInstancesBE = new List<InboxInstanceBE>();
            foreach (XmlNode oNode in xmlNode.SelectNodes("Instance"))
            {
                InboxInstanceBE oInstanceBE = TranslateXmlInstance(oNode);
                oListInstancesBE.Add(oInstanceBE);
            }

            return oListInstancesBE;
        }

        /// <summary>
        /// Description: Crea un caso del inbox del nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static InboxInstanceBE TranslateXmlInstance(XmlNode xmlInstance)
        {
            InboxInstanceBE oInstanceBE = new InboxInstanceBE();
            // Id, ActId, Description, Due, ISPAState, PngInsIdMonoInst, Started and SubProId are
            // required; a missing node throws a NullReferenceException.
            oInstanceBE.InsId = Int32.Parse(xmlInstance.SelectSingleNode("Properties/Id").InnerText);
            oInstanceBE.ActId = Int32.Parse(xmlInstance.SelectSingleNode("Properties/ActId").InnerText);
            oInstanceBE.Description = xmlInstance.SelectSingleNode("Properties/Description").InnerText;
            oInstanceBE.Due = (xmlInstance.SelectSingleNode("Properties/Due").InnerText == "1");
            oInstanceBE.ISPAState = byte.Parse(xmlInstance.SelectSingleNode("Properties/ISPAState").InnerText);

            // A Lock element marks the case as locked; LockedBy then also requires a UsrProperties
            // child.
            if (xmlInstance.SelectSingleNode("Locked/Lock") != null)
            {
                oInstanceBE.Locked = true;
                oInstanceBE.LockedBy = TranslateXmlUsrProperties(xmlInstance.SelectSingleNode("Locked/Lock/UsrProperties"));
            }

            // Both DateValue and TimeValue must be present to set DueLog; with either one missing,
            // DueLog stays unset.
            if (xmlInstance.SelectSingleNode("Properties/DueLog/DueTime/DateValue") != null && xmlInstance.SelectSingleNode("Properties/DueLog/DueTime/TimeValue") != null)
            {
                oInstanceBE.DueLog = Common.Helpers.Conversor.MergeDateTime(xmlInstance.SelectSingleNode("Properties/DueLog/DueTime/DateValue").InnerText, xmlInstance.SelectSingleNode("Properties/DueLog/DueTime/TimeValue").InnerText);
            }

            // Attributes is always a list, empty when there are no Attribute nodes, unlike the
            // DataSet path, which sets it to null.
            oInstanceBE.Attributes = new List<InboxAttributeBE>();
            foreach (XmlNode oNode in xmlInstance.SelectNodes("Properties/Attributes/Attribute"))
            {
                InboxAttributeBE oAttribute = TranslateXmlAttribute(oNode);
                oInstanceBE.Attributes.Add(oAttribute);
            }

            if (xmlInstance.SelectSingleNode("Properties/From/UsrProperties") != null)
            {
                oInstanceBE.From = TranslateXmlUsrProperties(xmlInstance.SelectSingleNode("Properties/From/UsrProperties"));
            }

            oInstanceBE.PngInsIdMonoInst = Int32.Parse(xmlInstance.SelectSingleNode("Properties/PngInsIdMonoInst").InnerText);
            oInstanceBE.Started = DateTime.Parse(xmlInstance.SelectSingleNode("Properties/Started").InnerText);
            oInstanceBE.SubProId = Int32.Parse(xmlInstance.SelectSingleNode("Properties/SubProId").InnerText);

            return oInstanceBE;
        }

        /// <summary>
        /// Description: Crea un atributo de casos del inbox del nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static InboxAttributeBE TranslateXmlAttribute(XmlNode xmlAttrib)
        {
            return new InboxAttributeBE()
            {
                Id = xmlAttrib.SelectSingleNode("AttributeId").InnerText,
                Value = xmlAttrib.SelectSingleNode("AttributeValue").InnerText
            };
        }

        /// <summary>
        /// Description: Crea las propiedades de usuario de un nodo XML.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Crea las propiedades de usuario de un nodo XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static UserPropertiesBE TranslateXmlUsrProperties(XmlNode xmlNode)
        {
            // All five child elements are required. Note that the e-mail element is spelled EMail.
            return new UserPropertiesBE()
            {
                UsrId = xmlNode.SelectSingleNode("UsrId").InnerText,
                FirstName = xmlNode.SelectSingleNode("FirstName").InnerText,
                LastName = xmlNode.SelectSingleNode("LastName").InnerText,
                Gender = xmlNode.SelectSingleNode("Gender").InnerText,
                Email = xmlNode.SelectSingleNode("EMail").InnerText
            };
        }

        /// <summary>
        /// Description: Traduce el objeto InboxFilterBE a un string con formato XML.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Traduce el objeto InboxFilterBE a un string con formato XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        public static object TranslateUsrInstancesFilter(List<InstanceFilterBE> poInstanceFilters)
        {
            return TranslateUsrInstancesFilter(poInstanceFilters, false);
        }

        /// <summary>
        /// Description: Traduce el objeto InboxFilterBE a un string con formato XML.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Traduce el objeto InboxFilterBE a un string con formato XML.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        public static object TranslateUsrInstancesFilter(List<InstanceFilterBE> poInstanceFilters, bool pbReturnEmptyNode)
        {
            XmlDocument oXmlFilters = new XmlDocument();

            XmlNode oFilterNode;
            StringBuilder oFiltersStringBuilder = new StringBuilder();
            // FilterId is 1-based and follows list order; for example, three filters get ids 1, 2
            // and 3.
            int iCountFilters = 1;

            if (poInstanceFilters != null)
            {
                foreach (InstanceFilterBE oInstanceFilter in poInstanceFilters)
                {
                    oFilterNode = oXmlFilters.CreateNode(XmlNodeType.Element, "Filter", "");

                    oFilterNode.AppendChild(oXmlFilters.CreateNode(XmlNodeType.Element, "FilterId", "")).InnerText = iCountFilters.ToString();
                    oFilterNode.AppendChild(oXmlFilters.CreateNode(XmlNodeType.Element, "AtrId", "")).InnerText = oInstanceFilter.AttributeId;
                    oFilterNode.AppendChild(oXmlFilters.CreateNode(XmlNodeType.Element, "AtrValue", "")).InnerText = oInstanceFilter.AttributeValue;
                    oFilterNode.AppendChild(oXmlFilters.CreateNode(XmlNodeType.Element, "EvalType", "")).InnerText = TranslateAtrOperator(oInstanceFilter.EvalType);
                    oFilterNode.AppendChild(oXmlFilters.CreateNode(XmlNodeType.Element, "AtrConvert", "")).InnerText = TranslateAtrConvert(oInstanceFilter.ConvertType);

                    iCountFilters++;

                    // Each Filter is serialized and later reparsed under a single Filters root, so
                    // AtrValue text is escaped by the DOM.
                    oFiltersStringBuilder.Append(oFilterNode.OuterXml);

                    oFilterNode = null;
                }
            }

            oXmlFilters.InnerXml = "<Filters>" + oFiltersStringBuilder.ToString() + "</Filters>";

            object oResult;
            // With a null or empty list, Filters has no children, so the empty-result branches
            // decide the return.
            if (oXmlFilters != null && oXmlFilters.FirstChild.HasChildNodes)
                oResult = JALREVIK.BPMSuite.Utils.Reflection.ComApplication.GetIXMLDomNode(oXmlFilters.SelectSingleNode("/"));
            else if (pbReturnEmptyNode == false)
                oResult = System.Reflection.Missing.Value;
            else
            {
                // Writes the empty root in self-closing form before wrapping it.
                oXmlFilters.InnerXml = "<Filters />";
                oResult = JALREVIK.BPMSuite.Utils.Reflection.ComApplication.GetIXMLDomNode(oXmlFilters.SelectSingleNode("/"));
            }

            return oResult;
        }

        /// <summary>
        /// Description: Retorna el string del operador a partir del enum InstanceEvalOperatorType
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Retorna el string del operador a partir del enum InstanceEvalOperatorType
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static string TranslateAtrOperator(InstanceEvalOperatorType poOperator)
        {
            string sOperator = string.Empty;

            switch (poOperator)
            {
                case InstanceEvalOperatorType.Equal:
                    sOperator = "=";
                    break;
                case InstanceEvalOperatorType.Major:
                    sOperator = ">";
                    break;
                case InstanceEvalOperatorType.Minor:
                    sOperator = "<";
                    break;
                case InstanceEvalOperatorType.HigherOrEqual:
                    sOperator = ">=";
                    break;
                case InstanceEvalOperatorType.LessOrEqual:
                    sOperator = "<=";
                    break;
                case InstanceEvalOperatorType.Unlike:
                    sOperator = "<>";
                    break;
                case InstanceEvalOperatorType.Like:
                    sOperator = "LIKE";
                    break;
                case InstanceEvalOperatorType.LikeLeft:
                    sOperator = "LIKEL";
                    break;
                case InstanceEvalOperatorType.LikeRight:
                    sOperator = "LIKER";
                    break;
                case InstanceEvalOperatorType.In:
                    sOperator = "IN";
                    break;
                // Unrecognized operators fall back to equality.
                default:
                    sOperator = "=";
                    break;
            }

            return sOperator;
        }

        /// <summary>
        /// Description: Retorna el string de la conversión a partir del enum InstanceConvertType
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Retorna el string de la conversión a partir del enum InstanceConvertType
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static string TranslateAtrConvert(InstanceConvertType poConvert)
        {
            string sOperator = string.Empty;

            switch (poConvert)
            {
                case InstanceConvertType.Numeric:
                    sOperator = "N";
                    break;
                case InstanceConvertType.DateTime:
                    sOperator = "D";
                    break;
                // Anything other than number or date is compared as a string, "S".
                default:
                    sOperator = "S";
                    break;
            }

            return sOperator;
        }

        /// <summary>
        /// Description: Combina una fecha y una hora en un valor numérico de fecha OLE.
        /// </summary>
        /// <remarks>
        /// NOMBRE_APPLICACION:              Framework.NET
        /// CODIGO_MODULO:                   FRNT
        /// FECHA_CREACION:                  27/08/2014.
        /// DESCRIPCION:                     Combina una fecha y una hora en un valor numérico de fecha OLE.
        /// ARCHIVO FUENTE:                  XmlInboxTranslator.cs
        /// BASE DE DATOS:                   N/A
        /// QUERYS INVOLUCRADAS:
        /// </remarks>
        private static decimal MergeDateTime(string pDate, string pTime)
        {
            // DATE
            if (pDate == string.Empty)
                pDate = "0";

            decimal decParteEntera = decimal.Parse(pDate);

            // TIME
            if (pTime == string.Empty)
                pTime = "0";

            decimal decParteDecimal;
            System.Globalization.NumberStyles decSeparator = System.Globalization.NumberStyles.AllowDecimalPoint
                                        | System.Globalization.NumberStyles.AllowExponent;
            // The es-AR culture uses a comma as its decimal separator, which is why dots are
            // swapped for commas first.
            System.Globalization.CultureInfo cultureProvider = new System.Globalization.CultureInfo("es-AR");

            decParteDecimal = decimal.Parse(pTime.Replace(".", ","), decSeparator, cultureProvider);
            
            // The time digits become a fraction; for example, date "41000" with time "5" gives
            // 41000 + 5/10 = 41000.5. The divisor counts every character of pTime, separators
            // included.
            decParteDecimal = decParteDecimal / (decimal)Math.Pow(10, pTime.Length);

            return (decParteEntera + decParteDecimal);
        }
    }
}
