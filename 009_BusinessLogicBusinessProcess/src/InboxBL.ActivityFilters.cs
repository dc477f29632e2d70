/*
 * Builds the list of process attributes that an inbox can filter on for one activity of a process
 * version. It reads the attribute definitions and the activity definition as UTF-16 XML blobs
 * returned by stored procedures. GetActivityFilters first turns every Attribute node of the
 * process definition into an entry, loading dropdown values through GetlstAtrSelectValues only for
 * attributes flagged as inbox filters. It then walks the activity's AtrIds, adding entries missing
 * from the list and promoting hidden attributes to filters when their select query yields rows.
 * Both steps share one connection and the parsed process XML document.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Dapper;
using System.Xml;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessLogic.Common;
using ResourceAccess.Common;
using System;
using BusinessLogic.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// Runs the SQL embedded in an attribute's AtrInitialValue and maps each row to a select
        /// value; returns null when there is no embedded query.
        /// </summary>
        private List<BusinessProcessAtrSelectValue> GetlstAtrSelectValues(IDbConnection cnn, XmlNode attribute)
        {
            List<BusinessProcessAtrSelectValue> lstAtrSelectValues = null;

            string query = attribute.SelectSingleNode("AtrInitialValue").InnerText;

            // If the attribute has a "select" query, execute it 
            if (!string.IsNullOrEmpty(query) && query.IndexOf(szStartTag) >= 0 && query.IndexOf("</select>") >= 0)
            {
                try
                {
                    // The query is the text after the start tag up to the first closing tag that
                    // follows it; if a closing tag appears only before the start tag, endIndex is
                    // -1, Substring throws and the catch leaves the result null.
                    int startIndex = query.IndexOf(szStartTag) + szStartTag.Length;
                    int endIndex = query.IndexOf("</select>", startIndex);
                    query = query.Substring(startIndex, endIndex - startIndex);
                    IEnumerable<dynamic> resultSetQuery = cnn.Query(query, commandType: CommandType.Text);

                    lstAtrSelectValues = new List<BusinessProcessAtrSelectValue>();
                    foreach (dynamic item in resultSetQuery)
                    {
                        var x = (IDictionary<string, object>)item;
                        // Columns are read by position, not by name: rows with fewer than three
                        // columns are skipped, and any columns after the third are ignored.
                        if (x.Values.Count >= 3)
                        {
                            object[] foo = x.Values.ToArray();
                            lstAtrSelectValues.Add(new BusinessProcessAtrSelectValue()
                            {
                                Value = foo[0] != null ? foo[0].ToString() : null,
                                Text = foo[1] != null ? foo[1].ToString() : null,
                                SelfJoin = foo[2] != null ? foo[2].ToString() : null
                            });
                        }
                    }
                }
                catch
                {
                }
            }
            // Exceptions are swallowed, so a query that cannot run yields null rather than an
            // error.
            return lstAtrSelectValues;
        }

        /// <summary>
        /// Returns one entry per process attribute, plus any attribute referenced by the activity
        /// that is not yet in the list; the list is empty when the version has no attribute
        /// definition.
        /// </summary>
        public List<BusinessProcessAttributeBE> GetActivityFilters(int piPngId, int piVersionId, int piActId)
        {
            var enlstAttributes = new List<BusinessProcessAttributeBE>();

            using (IDbConnection cnn = BaseDAC.GetConnection())
            {
                //  Get the Attributes for the PNG and Version.
                dynamic Attributes = cnn.Query("BPI_EN_BusinessProcessAttributesGet",
                    new { PngId = piPngId, VersionId = piVersionId },
                    commandType: CommandType.StoredProcedure).FirstOrDefault();

                // Without an attribute definition the activity is never read, so the result stays
                // empty.
                if (Attributes != null && Attributes.PngAttributes != null)
                {
                    // Parse the Attributes XML (from the definition) and create the return list
                    XmlDocument xdoc = new XmlDocument();
                    // The blob is decoded as UTF-16 little-endian (Encoding.Unicode) before
                    // parsing.
                    xdoc.LoadXml(Encoding.Unicode.GetString((byte[])Attributes.PngAttributes));
                    foreach (XmlNode atrNode in xdoc.SelectNodes("//Attributes/Attribute"))
                    {
                        // Check if the attribute is visible to filter.
                        List<BusinessProcessAtrSelectValue> lstAtrSelectValues = null;
                        // Each select list costs a query, so values are fetched only for
                        // attributes already marked as inbox filters; the others keep a null list.
                        if (atrNode.SelectSingleNode("VisibleFilterInbox").InnerText == "1")
                        {
                            lstAtrSelectValues = GetlstAtrSelectValues(cnn, atrNode);
                        }

                        enlstAttributes.Add(new BusinessProcessAttributeBE()
                        {
                            AtrId = atrNode.SelectSingleNode("AtrId").InnerText,
                            VisibleFilterInbox = (atrNode.SelectSingleNode("VisibleFilterInbox").InnerText == "1"),
                            DataType = GetDataType(atrNode),
                            Description = GetDescription(atrNode),
                            AtrSelectValues = lstAtrSelectValues
                        });
                    }

                    // Get the activity indicated to change the attributes
                    dynamic Activity = cnn.Query("BPI_EN_ActivityGetOne",
                        new {
                            PngId = piPngId,
                            VersionId = piVersionId,
                            ActId = piActId
                        },
                        commandType: CommandType.StoredProcedure).FirstOrDefault();

                   // If the activity or its definition is missing, the list built from the process
                   // attributes is returned unchanged.
                   if (Activity != null && Activity.ActDefinition != null)
                   {
                        // Parse the Attributes xml (from the definition) and get the ones visible to filter
                        XmlDocument actXml = new XmlDocument();
                        actXml.LoadXml(Encoding.Unicode.GetString((byte[])Activity.ActDefinition));
                        foreach (XmlNode atrNode in actXml.SelectNodes("//Activity/Attributes/Attribute/AtrId"))
                        {
                            string AttrId = atrNode.InnerText;
                            // SingleOrDefault throws if two entries share this AtrId, so the
                            // process definition must not repeat an AtrId.
                            BusinessProcessAttributeBE attrProc = enlstAttributes.SingleOrDefault(a => a.AtrId == AttrId);
                            if (attrProc == null)
                            {
                                // If the attribute is not in the list, 
                                // it should be, so we add it to the list.
                                XmlNode atrNodeProc = xdoc.SelectSingleNode("//Attributes/Attribute/AtrId[text() = '" + AttrId + "']");
                                // Entries added here keep VisibleFilterInbox false and carry no
                                // select values; the lookup matches the AtrId element, so its
                                // parent supplies the data type and description.
                                if (atrNodeProc != null)
                                {
                                    enlstAttributes.Add(new BusinessProcessAttributeBE()
                                    {
                                        AtrId = AttrId,
                                        DataType = GetDataType(atrNodeProc.ParentNode),
                                        Description = GetDescription(atrNodeProc.ParentNode)
                                    });
                                }
                            }
                            else if (attrProc.VisibleFilterInbox == false)
                            {
                                List<BusinessProcessAtrSelectValue> lstAtrSelectValues = null;

                                // Unlike the lookup above, this XPath selects the Attribute
                                // element itself, which GetlstAtrSelectValues needs in order to
                                // read AtrInitialValue.
                                XmlNode atrNodeProc = xdoc.SelectSingleNode("//Attributes/Attribute[AtrId = '" + AttrId + "']");
                                lstAtrSelectValues = GetlstAtrSelectValues(cnn, atrNodeProc);

                                // A hidden attribute becomes a filter only when its query returns
                                // at least one row; with no rows or a failed query it stays hidden
                                // with null values.
                                if (lstAtrSelectValues != null && lstAtrSelectValues.Count() > 0)
                                {
                                    attrProc.AtrSelectValues = lstAtrSelectValues;
                                    attrProc.VisibleFilterInbox = true;
                                }
                            }
                        }
                   }
                }
            }

            return enlstAttributes;
        }
    }
}
