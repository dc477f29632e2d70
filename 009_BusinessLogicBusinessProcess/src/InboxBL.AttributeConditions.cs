/*
 * Turns a user's inbox search value and operator into a SQL condition on the stored attribute
 * value (AtrValue), and loads the attributes an inbox can filter on for one activity.
 * SQLQuerySingleAttributeMakeEvalCondition parses the value by type, using a culture picked from
 * LanguageId. It then makes a typed SQL literal, chooses a matching expression for the stored
 * side, and joins them with the operator. EscapeSqlLiteral doubles quotes in every quoted literal,
 * and BuildSqlInList turns comma-separated text into an IN list. GetActivityFilters_old reads the
 * process attribute XML and the activity definition XML in one transaction and builds filter
 * descriptors from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Exceptions;
using ResourceAccess.BusinessProcess;
using BusinessEntities.BusinessProcess.Inbox;
using JALREVIK.BPMSuite.Common.BPInterface;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Xml;
using ResourceAccess.Common;
using System.Text;
using JALREVIK.BPMSuite.Common.LantaNix;
using JALREVIK.BPMSuite.Utils.Reflection;
using System.Globalization;
using System.Xml.Serialization;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// Metodo que genera la condicion a aplicar a un atributo de acuerdo al parametro de evaluacion
        /// </summary>
        /// <param name="pszAtrValue">El valor especificado para el atributo por el usuario para el filtro de búsqueda</param>
        /// <param name="pszAtrEval">Condicion a aplicar</param>
        /// <returns>Cadena con condicion SQL</returns>
        private string SQLQuerySingleAttributeMakeEvalCondition(string pszAtrValue, InstanceEvalOperatorType pszAtrEval, InstanceConvertType pszAtrConvert)
        {
            string szResultEval = string.Empty;

            string szcondtionAttrValue = string.Empty;
            string szFilterValue = string.Empty;
            // szFilterValue keeps the raw text because pszAtrValue is overwritten below with a SQL
            // literal; the IN operator needs the unconverted text.
            szFilterValue = pszAtrValue;
            // The LIKE operators use this escaped copy of the raw user text, taken before any
            // conversion. So CONTAINS and STARTSWITH on a numeric attribute compare against the
            // text as typed, not the parsed decimal.
            string szLikeValue = EscapeSqlLiteral(szFilterValue);

            //cultura por defecto en ingles
            CultureInfo culture = new CultureInfo("en-US");
            // Any LanguageId starting with "SPA", in any case, parses with es-ES, where the
            // decimal separator is a comma; all others use en-US.
            if (LanguageId.ToUpper().StartsWith("SPA"))
            {
                culture = CultureInfo.CreateSpecificCulture("es-ES");
            }

            if (pszAtrConvert == InstanceConvertType.Numeric || pszAtrConvert == InstanceConvertType.Decimal)
            {
                double number;
                // AllowDecimalPoint alone rejects signs, spaces and thousands separators. Under
                // es-ES "12,5" parses to 12.5, while "-3" or "1.000,5" fails and throws.
                if (double.TryParse(pszAtrValue, NumberStyles.AllowDecimalPoint, culture, out number))
                {
                    // Invariant formatting always writes a dot, so 12.5 becomes "12.5" whatever
                    // culture was used to parse it.
                    pszAtrValue = number.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                }

                //numericos y checkbox a decimal
                pszAtrValue = " CONVERT(DECIMAL(19,5), '" + pszAtrValue + "') ";

            }

            else if (pszAtrConvert == InstanceConvertType.DateTime)
            {
                DateTime date;
                if (DateTime.TryParse(pszAtrValue, culture, DateTimeStyles.None, out date))
                {
                    // The colons are escaped so they are written as literal colons rather than
                    // replaced by the culture's time separator.
                    pszAtrValue = date.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fff");
                }
                else
                {
                    throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                }

                // Style 126 makes SQL Server read the ISO 8601 text built above, so the literal
                // does not depend on the server's date settings.
                pszAtrValue = " CONVERT(DATETIME, '" + pszAtrValue + "', 126) ";
            }
            else
            {
                // Text is quoted with its quotes doubled; O'Neil becomes 'O''Neil'.
                pszAtrValue = " '" + EscapeSqlLiteral(pszAtrValue) + "' ";
            }

            // The stored side is wrapped to match the literal's type, and the date function gets a
            // language code matching the culture chosen above.
            if (pszAtrConvert == InstanceConvertType.Numeric || pszAtrConvert == InstanceConvertType.Decimal)
            {
                szcondtionAttrValue = " dbo.fnConvertDecimal(AtrValue) ";
            }
            else if (pszAtrConvert == InstanceConvertType.DateTime)
            {
                if (LanguageId.ToUpper().StartsWith("SPA"))
                    szcondtionAttrValue = " dbo.fnConvertDatetime(AtrValue, 'ES') ";
                else
                    szcondtionAttrValue = " dbo.fnConvertDatetime(AtrValue, 'EN') ";
            }
            else
            {
                szcondtionAttrValue = " AtrValue ";
            }

            // Each case joins the stored expression, the operator and the literal. For Numeric,
            // Equal with "12,5" in Spanish gives " dbo.fnConvertDecimal(AtrValue) =
            // CONVERT(DECIMAL(19,5), '12.5') ".
            switch (pszAtrEval)
            {
                case InstanceEvalOperatorType.Equal:
                    szResultEval = szcondtionAttrValue + "=" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.Major:
                    szResultEval = szcondtionAttrValue + ">" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.Minor:
                    szResultEval = szcondtionAttrValue + "<" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.HigherOrEqual:
                    szResultEval = szcondtionAttrValue + ">=" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.LessOrEqual:
                    szResultEval = szcondtionAttrValue + "<=" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.Unlike:
                    szResultEval = szcondtionAttrValue + "<>" + pszAtrValue;
                    break;

                case InstanceEvalOperatorType.Like:
                    switch (pszAtrConvert)
                    {
                        // For numeric and checkbox values, CONTAINS and STARTSWITH use LIKE with
                        // no wildcards on the stored text, so they only match the whole value.
                        case InstanceConvertType.Numeric:
                        case InstanceConvertType.Decimal:
                            szResultEval = " AtrValue LIKE '" + szLikeValue + "'";
                            break;
                        default:
                            // Only quotes are doubled, so a % or _ in the user's text still acts
                            // as a LIKE wildcard; "ab" gives LIKE '%ab%'.
                            szResultEval = szcondtionAttrValue + " LIKE '%" + szLikeValue + "%'";
                            break;
                    }
                    break;

                case InstanceEvalOperatorType.LikeRight:
                    switch (pszAtrConvert)
                    {
                        case InstanceConvertType.Numeric:
                        case InstanceConvertType.Decimal:
                            szResultEval = " AtrValue LIKE '" + szLikeValue + "'";
                            break;
                        default:
                            // The trailing % makes this a prefix match: "ab" gives LIKE 'ab%'.
                            szResultEval = szcondtionAttrValue + " LIKE '" + szLikeValue + "%'";
                            break;
                    }
                    break;

                case InstanceEvalOperatorType.LikeLeft:
                    switch (pszAtrConvert)
                    {
                        case InstanceConvertType.Numeric:
                        case InstanceConvertType.Decimal:
                            // For numeric and checkbox values, ENDSWITH compares with equals
                            // against the converted value instead.
                            szResultEval = szcondtionAttrValue + "=" + pszAtrValue;
                            break;
                        default:
                            // The leading % makes this a suffix match: "ab" gives LIKE '%ab'.
                            szResultEval = szcondtionAttrValue + " LIKE '%" + szLikeValue + "'";
                            break;
                    }
                    break;
                case InstanceEvalOperatorType.In:
                    // The list comes from the raw text, but for numeric and date types the parsing
                    // above has already run on the whole text and must succeed before this case is
                    // reached.
                    szResultEval = szcondtionAttrValue + " IN (" + BuildSqlInList(szFilterValue) + ")";
                    break;
                default:
                    // Any other operator falls back to equality against the converted literal.
                    szResultEval = szcondtionAttrValue + " = " + pszAtrValue;
                    break;
            }

            return szResultEval;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // A null value is returned as null instead of throwing.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Scans the text once, item by item, and returns the items joined by ", ". For "'a''b', 3,
        /// x" the result is "'a''b', 3, 'x'". Empty or whitespace-only input throws.
        /// </summary>
        private string BuildSqlInList(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new InvalidParameterException(GetString("InvalidCharacterFilter"));

            List<string> items = new List<string>();
            int i = 0;
            while (i < value.Length)
            {
                while (i < value.Length && char.IsWhiteSpace(value[i])) i++;
                // An item that starts with a quote is read as a quoted string, so it may contain
                // commas.
                if (i < value.Length && value[i] == '\'')
                {
                    StringBuilder text = new StringBuilder();
                    bool closed = false;
                    i++;
                    while (i < value.Length)
                    {
                        if (value[i] == '\'')
                        {
                            // A doubled quote inside a quoted item stands for one quote character
                            // and does not end the item.
                            if (i + 1 < value.Length && value[i + 1] == '\'') { text.Append('\''); i += 2; continue; }
                            i++;
                            closed = true;
                            break;
                        }
                        text.Append(value[i]);
                        i++;
                    }
                    while (i < value.Length && char.IsWhiteSpace(value[i])) i++;
                    // A quoted item must be closed and followed only by whitespace and then a
                    // comma or the end of the text; otherwise the input is rejected.
                    if (!closed || (i < value.Length && value[i] != ','))
                        throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                    // The unescaped text is escaped again, so the emitted literal always has its
                    // quotes doubled.
                    items.Add("'" + EscapeSqlLiteral(text.ToString()) + "'");
                }
                else
                {
                    // An unquoted item runs up to the next comma. An empty item, as in "1,,2",
                    // throws.
                    int end = value.IndexOf(',', i);
                    if (end < 0) end = value.Length;
                    string token = value.Substring(i, end - i).Trim();
                    i = end;
                    if (token.Length == 0)
                        throw new InvalidParameterException(GetString("InvalidCharacterFilter"));
                    double number;
                    // NumberStyles.Float accepts a sign, a decimal point and an exponent with
                    // invariant rules, and "R" writes the parsed value back, so "1e3" is emitted
                    // as 1000. Anything else becomes a quoted string.
                    items.Add(double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        ? number.ToString("R", CultureInfo.InvariantCulture)
                        : "'" + EscapeSqlLiteral(token) + "'");
                }
                // Steps past the comma that ended the item. A trailing comma, as in "1,", leaves i
                // at the end and stops the loop without adding an empty item.
                i++;
            }
            return string.Join(", ", items);
        }

    private bool IsInteger(double number)
    {
        // True when the value has no fractional part: 12.0 gives true and 12.5 gives false.
        return (number == Math.Truncate(number));
    }

    //Traiga los variables de Atributos y de las actividades 
    public List<BusinessProcessAttributeBE> GetActivityFilters_old(int piPngId, int piVersionId, int piActId)
    {
        List<BusinessProcessAttributeBE> resultList = new List<BusinessProcessAttributeBE>();

        // Both queries and any embedded option queries share one connection and transaction. The
        // transaction is committed after success and rolled back on any exception that reaches the
        // outer catch.
        using (var connection = BaseDAC.GetConnection())
        {
            using (var transaccion = connection.BeginTransaction())
            {
                try
                {
                    // Only the first row returned for the process id and version is used.
                    dynamic pngAttributes = connection.Query("BPI_EN_BusinessProcessAttributesGet",
                        new { Png_Id = piPngId, Png_Version = piVersionId },
                        commandType: CommandType.StoredProcedure, transaction: transaccion).FirstOrDefault();

                    if (pngAttributes != null && pngAttributes.PngAttributes != null)
                    {
                        XmlDocument Xml = new XmlDocument();
                        // The stored attribute definitions are bytes decoded as UTF-16
                        // (Encoding.Unicode) before being loaded as XML.
                        Xml.LoadXml(Encoding.Unicode.GetString((byte[])pngAttributes.PngAttributes));

                        foreach (XmlNode selectNode in Xml.SelectNodes("//Attributes/Attribute"))
                        {

                            string selectQuery = selectNode.SelectSingleNode("AtrInitialValue").InnerText;

                            List<BusinessProcessAtrSelectValue>
                            atrSelectValue = null;
                            string Tag = szTag;

                            string initialDelimiter = "<" + Tag + ">";
                            // The attribute gets option values only when its initial value
                            // contains both the opening and the closing szTag delimiters.
                            if (!string.IsNullOrEmpty(selectQuery) && selectQuery.IndexOf(initialDelimiter) >= 0
                                && selectQuery.IndexOf("</" + Tag + ">") >= 0)
                            {
                                // Any error while extracting or running the embedded query is
                                // ignored. The attribute is still added, with the options gathered
                                // so far, or null if the error came before the list was created.
                                try
                                {
                                    int initial = selectQuery.IndexOf(initialDelimiter) + initialDelimiter.Length;
                                    int last = selectQuery.IndexOf("</" + Tag + ">", initial);
                                    // Only the text between the first opening delimiter and the
                                    // next closing delimiter is taken as the query.
                                    selectQuery = selectQuery.Substring(initial, last - initial);

                                    // The extracted text runs as a command on the same connection
                                    // and transaction.
                                    var list = connection.Query<dynamic>(selectQuery, transaction: transaccion, commandType: CommandType.Text);


                                    atrSelectValue = new List<BusinessProcessAtrSelectValue>();
                                    foreach (var item in list)
                                    {
                                        var valueDictionary = (IDictionary<string, object>)item;
                                        // Rows with fewer than three columns are skipped. Columns
                                        // are read by position: the first is the value, the second
                                        // the text, and the third the self-join.
                                        if (valueDictionary.Values.Count >= 3)
                                        {
                                            object[] values = valueDictionary.Values.ToArray();
                                            atrSelectValue.Add(new BusinessProcessAtrSelectValue()
                                            {
                                                Value = values[0].ToString(),
                                                Text = values[1].ToString(),
                                                SelfJoin = values[2] != null ? values[2].ToString() : null
                                            });
                                        }
                                    }
                                }
                                catch { }
                            }

                            // VisibleFilterInbox is true only when the node's text is exactly "1".
                            resultList.Add(new BusinessProcessAttributeBE()
                            {
                                AtrId = selectNode.SelectSingleNode("AtrId").InnerText,
                                VisibleFilterInbox = selectNode.SelectSingleNode("VisibleFilterInbox").InnerText == "1" ? true : false,
                                DataType = GetDataType(selectNode),
                                Description = GetDescription(selectNode),
                                AtrSelectValues = atrSelectValue
                            });
                        }

                        // The activity definition is only read when process attributes were found,
                        // because this query sits inside that check.
                        dynamic ActDetail = connection.Query("BPI_EN_ActivityGetOne",
                        new { Png_Id = piPngId, Png_Version = piVersionId, Act_Id = piActId },
                        commandType: CommandType.StoredProcedure, transaction: transaccion).FirstOrDefault();

                        if (ActDetail != null && ActDetail.ActDefinition != null)
                        {
                            XmlDocument currentTagXml = new XmlDocument();
                            currentTagXml.LoadXml(Encoding.Unicode.GetString((byte[])ActDetail.ActDefinition));

                            foreach (XmlNode nodeAtribute in currentTagXml.SelectNodes("//Activity/Attributes/Attribute/AtrId"))
                            {
                                string AttrId = nodeAtribute.InnerText;
                                // SingleOrDefault throws if the list holds the same AtrId twice.
                                BusinessProcessAttributeBE Find = resultList.SingleOrDefault(a => a.AtrId == AttrId);

                                if (Find == null)
                                {
                                    // An attribute listed by the activity but not yet in the list
                                    // is looked up by id in the process XML. It is added with its
                                    // type and description, but with no option values and without
                                    // VisibleFilterInbox set.
                                    XmlNode atributo = Xml.SelectSingleNode("//Attributes/Attribute/AtrId[text() = '" + AttrId + "']");
                                    if (atributo != null)
                                    {
                                        resultList.Add(new BusinessProcessAttributeBE()
                                        {
                                            AtrId = AttrId,
                                            DataType = GetDataType(atributo.ParentNode),
                                            Description = GetDescription(atributo.ParentNode)
                                        });
                                    }

                                }
                                else
                                {
                                    // Attributes referenced by the activity are shown in the inbox
                                    // filter even when the process definition does not mark them
                                    // visible.
                                    Find.VisibleFilterInbox = true;
                                }
                            }
                        }

                    }

                    transaccion.Commit();
                }
                catch
                {
                    // The bare throw rethrows the original exception with its stack trace after
                    // the rollback.
                    transaccion.Rollback();
                    throw;
                }
            }
        }
        return resultList;
    }
    }
}
