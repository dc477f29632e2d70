/*
 * Builds an instance's activity trace from its log rows and renders it as XML. TraceTextGetByInsId
 * reads the logs inside one connection and transaction. When a log row has LogId 0, it first pulls
 * in the parent instance's trace recursively. It then folds consecutive log rows of the same
 * sub-process and activity into one ActivityBE that carries due and lock data.
 * TraceTextGetByInsIdNode converts loosely typed arguments, calls it with bShowAll left false, and
 * writes the resulting activities, instances, users and attributes into a Trace document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using ResourceAccess.BusinessProcess;
using ResourceAccess.Common;
using BusinessEntities.BusinessProcess.Inbox;
using System.Xml;
using BusinessLogic.BusinessProcess.Interfaces;
using Dapper;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BusinessLogic.Common.BaseBL, IInboxBL
    {
        /// <summary>
        /// Returns activities in log order, with the parent instance's activities first. Only logs
        /// with LogId above piLogId and LogDate before pdateTo are kept. Unless bShowAll is set, an
        /// activity appears only when its Type is "I" or its ExecutionType is not "A". Any
        /// exception rolls the transaction back and is rethrown, so callers get either the whole
        /// trace or an exception.
        /// </summary>
        public InstanceTraceBE TraceTextGetByInsId(int piPngId, int piVersionId, int piSubProId, int piActId, int piInsId, Boolean pbApplyOrder, int piLogId, DateTime pdateTo, string pstrLanguageId, Boolean bShowAll = false)
        {
            DateTime tInitMethod = DateTime.Now;
            InstanceTraceBE eTrazas = new InstanceTraceBE();
            string s;
            using (IDbConnection cnn = BaseDAC.GetConnection())
            {
                using (IDbTransaction tran = cnn.BeginTransaction())
                {
                    try
                    {
                        dynamic inst;

                        //piPngId = process id
                        //piInsId = instance id

                        s = InstanceHistoryPngInsIdGet(cnn, tran, piInsId, ",");

                        // s is built from the instance history with "," as separator and is
                        // passed, with the two zero counters and pbApplyOrder, to the log query
                        // that drives everything below.
                        int x = 0;
                        int c = 0;
                        var instlogs = InstanceLogActivityGetByPngInsId(cnn, tran, piInsId, c, x, s, pbApplyOrder);
                        // A log row with LogId 0 triggers the parent lookup. The instance row is
                        // read by the first log's PngInsId, and if it has a parent, the parent
                        // trace is built by a recursive call that takes that first log's LogId as
                        // its lower bound and its LogDate as its upper bound.
                        if (instlogs.Any(si => si.LogId == 0))
                        {
                            IEnumerable<dynamic> insts = cnn.Query("BPI_EN_InstanceFromBprInstancesGetOneByInsId", new { InsId = instlogs.First().PngInsId }, transaction: tran, commandType: CommandType.StoredProcedure);
                            if (insts != null)
                            {
                                inst = insts.FirstOrDefault();
                                if (inst != null && inst.InsIdParent > 0)
                                {
                                    //Evaluar traceTextGetByInsId al INSTANCIA PADRE
                                    InstanceTraceBE eParentTrazas = TraceTextGetByInsId(piPngId, piVersionId, piSubProId, piActId, inst.InsIdParent, pbApplyOrder, instlogs.First().LogId, instlogs.First().LogDate, pstrLanguageId, bShowAll);
                                    // Parent activities go in before any of this instance's, so
                                    // the trace reads from the root instance down. The recursive
                                    // call opens its own connection and transaction.
                                    eTrazas.Activities.AddRange(eParentTrazas.Activities);
                                }
                            }
                        }

                        // iSubpro and iAct hold the ProId and ActId of the previous log row.
                        // Because they start at 0, the first row opens a new activity unless both
                        // its ids are 0.
                        int iSubpro = 0;
                        int iAct = 0;

                        // Consecutive rows with the same ProId and ActId become instances of one
                        // activity. For example, rows (1,5), (1,5), (1,7) give two activities, the
                        // first with two instances, while a later return to (1,5) after (1,7)
                        // opens a third.
                        foreach (var iLog in instlogs.Where(l => l.LogId > piLogId && l.LogDate < pdateTo))
                        {
                            if (iLog.ProId == iSubpro && iLog.ActId == iAct)
                            {
                                ActivityBE pActivityBE = eTrazas.Activities.LastOrDefault();

                                // The id check is needed because iSubpro and iAct are updated even
                                // when the previous group's activity was filtered out. In that
                                // case the last activity belongs to an earlier group, and the row
                                // is dropped instead of being attached to it.
                                if (pActivityBE != null && pActivityBE.Properties.SubProId == iLog.ProId && pActivityBE.Properties.ActId == iLog.ActId
                                    && (bShowAll || (!bShowAll && pActivityBE.Properties.Type == "I") || (!bShowAll && pActivityBE.Properties.ExecutionType != "A")))
                                {
                                    pActivityBE.Instances.Add(CreateInstance(cnn, tran, iLog));
                                }
                            }
                            else
                            {
                                ActivityBE b = new ActivityBE();
                                b.Properties.SubProId = iLog.ProId;
                                b.Properties.ActId = iLog.ActId;

                                // GetActivityProperties fills b.Properties from the process,
                                // version, activity and language, which has to happen before the
                                // filter below reads Type and ExecutionType.
                                GetActivityProperties(cnn, tran, piPngId, piVersionId, b.Properties.ActId, pstrLanguageId, b.Properties);

                                if (bShowAll || (!bShowAll && b.Properties.Type == "I") || (!bShowAll && b.Properties.ExecutionType != "A"))
                                {
                                    // Due data comes from every row of the due query whose InsId
                                    // matches. If several match, the last non-null ISPADue and the
                                    // last non-null DueLog win; due stays "0" and strDue stays
                                    // empty when none has them.
                                    var execs = cnn.Query("BPI_EN_InstanceDueGet", new { InsId = iLog.InsId },
                                                           commandType: CommandType.StoredProcedure, transaction: tran);
                                    var due = "0";
                                    var strDue = "";
                                    foreach (var execmsg in execs.Where(exec => exec.InsId == iLog.InsId))
                                    {
                                        if (execmsg.ISPADue != null)
                                        {
                                            due = Convert.ToString(execmsg.ISPADue);
                                        }

                                        if (execmsg.DueLog != null)
                                        {
                                            XmlDocument es = new XmlDocument();
                                            // DueLog is stored as UTF-16 bytes. Only the outer XML
                                            // of the document's first child node is kept, and
                                            // TraceTextGetByInsIdNode reloads that string later.
                                            es.LoadXml(Encoding.Unicode.GetString((byte[])execmsg.DueLog));
                                            if (es.HasChildNodes)
                                            {
                                                strDue = es.FirstChild.OuterXml;
                                            }
                                        }
                                    }

                                    // Lock data is read only for activities whose Type is not "I".
                                    // QueryFirst throws when the procedure returns no row, which
                                    // ends in the rollback below.
                                    if (b.Properties.Type != "I")
                                    {
                                        dynamic act = cnn.QueryFirst("BPI_EN_InstanceGetOne", new { PngId = iLog.PngId, VersionId = iLog.VersionId, SubProId = iLog.ProId, ActId = iLog.ActId, InsId = iLog.InsId },
                                                                      transaction: tran, commandType: CommandType.StoredProcedure);

                                        if (act != null && act.LockLog != null)
                                        {
                                            // LockLog is decoded from UTF-16 bytes like DueLog.
                                            b.Properties.LockLog = Encoding.Unicode.GetString((byte[])act.LockLog);
                                        }

                                    }

                                    b.Properties.Due = due;
                                    b.Properties.DueLog = strDue;
                                    b.Instances.Add(CreateInstance(cnn, tran, iLog));
                                    eTrazas.Activities.Add(b);
                                }
                            }

                            // Updated for every row that passes the LogId and date filter, whether
                            // or not that row produced or joined an activity.
                            iSubpro = iLog.ProId;
                            iAct = iLog.ActId;
                        }

                        // Commit runs only after every query of this call, including any recursive
                        // parent call, has succeeded.
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.Rollback();
                        throw;
                    }
                }
            }

            return eTrazas;
        }

        /// <summary>
        /// The trace as the portal's text trace part (078) reads it through PDGS: Trace/Activity (Properties: SubProId,
        /// ActId, ActDescription, Due, DueLog; Instances/Instance: Action, Date, DateEx/DateValue and TimeValue (the
        /// OLE date's whole and fraction digits), UsrProperties, Attributes/Attribute) until pstrTo (dd/MM/yyyy HH:mm:ss).
        /// </summary>
        public XmlDocument TraceTextGetByInsIdNode(object pvPngId, object pvVersionId, object pvSubProId, object pvActId, object pvInsId, bool pbApplyOrder, object pvLogId, string pstrTo, string pstrLanguageId)
        {
            // Ids arrive as objects and go through Convert.ToInt32. pstrTo is parsed with the
            // invariant culture, and ParseExact throws FormatException on any other layout.
            // bShowAll is not passed, so the Type and ExecutionType filter applies.
            InstanceTraceBE eTrazas = TraceTextGetByInsId(Convert.ToInt32(pvPngId), Convert.ToInt32(pvVersionId), Convert.ToInt32(pvSubProId), Convert.ToInt32(pvActId), Convert.ToInt32(pvInsId),
                pbApplyOrder, Convert.ToInt32(pvLogId), DateTime.ParseExact(pstrTo, "dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), pstrLanguageId);
            XmlDocument oDom = new XmlDocument();
            XmlNode oTrace = oDom.AppendChild(oDom.CreateElement("Trace"));
            foreach (ActivityBE oActivity in eTrazas.Activities)
            {
                XmlNode oActivityNode = oTrace.AppendChild(oDom.CreateElement("Activity"));
                XmlNode oProperties = oActivityNode.AppendChild(oDom.CreateElement("Properties"));
                oProperties.AppendChild(oDom.CreateElement("SubProId")).InnerText = oActivity.Properties.SubProId.ToString();
                oProperties.AppendChild(oDom.CreateElement("ActId")).InnerText = oActivity.Properties.ActId.ToString();
                oProperties.AppendChild(oDom.CreateElement("ActDescription")).InnerText = oActivity.Properties.ActDescription;
                oProperties.AppendChild(oDom.CreateElement("Due")).InnerText = oActivity.Properties.Due;
                XmlNode oDueLog = oProperties.AppendChild(oDom.CreateElement("DueLog"));
                // An empty DueLog leaves an empty element. Otherwise, when the stored XML's root
                // is itself DueLog, its children are copied so the element is not nested twice;
                // any other root is copied whole under DueLog.
                if (!string.IsNullOrEmpty(oActivity.Properties.DueLog))
                {
                    XmlDocument oDueLogDom = new XmlDocument();
                    oDueLogDom.LoadXml(oActivity.Properties.DueLog);
                    foreach (XmlNode oNode in (oDueLogDom.DocumentElement.Name == "DueLog" ? oDueLogDom.DocumentElement.ChildNodes : oDueLogDom.ChildNodes))
                        oDueLog.AppendChild(oDom.ImportNode(oNode, true));
                }
                XmlNode oInstances = oActivityNode.AppendChild(oDom.CreateElement("Instances"));
                foreach (InstanceBE oInstance in oActivity.Instances)
                {
                    XmlNode oInstanceNode = oInstances.AppendChild(oDom.CreateElement("Instance"));
                    // ToOADate gives whole days with the time of day as a fraction. For example,
                    // 45000.75 yields DateValue 45000 and TimeValue 75, since the fraction text
                    // "0.75" loses its first character and then its leading dot.
                    decimal dDate = (decimal)oInstance.Date.ToOADate();
                    oInstanceNode.AppendChild(oDom.CreateElement("Action")).InnerText = oInstance.Action.ToString();
                    // Date uses the current culture's default format, unlike DateEx, which is
                    // written with the invariant culture.
                    oInstanceNode.AppendChild(oDom.CreateElement("Date")).InnerText = oInstance.Date.ToString();
                    XmlNode oDateEx = oInstanceNode.AppendChild(oDom.CreateElement("DateEx"));
                    oDateEx.AppendChild(oDom.CreateElement("DateValue")).InnerText = decimal.Truncate(dDate).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    oDateEx.AppendChild(oDom.CreateElement("TimeValue")).InnerText = (dDate - decimal.Truncate(dDate)).ToString(System.Globalization.CultureInfo.InvariantCulture).Substring(1).TrimStart('.');
                    XmlNode oUser = oInstanceNode.AppendChild(oDom.CreateElement("UsrProperties"));
                    oUser.AppendChild(oDom.CreateElement("UsrId")).InnerText = oInstance.UsrProperties.UsrId;
                    oUser.AppendChild(oDom.CreateElement("FirstName")).InnerText = oInstance.UsrProperties.FirstName;
                    oUser.AppendChild(oDom.CreateElement("LastName")).InnerText = oInstance.UsrProperties.LastName;
                    oUser.AppendChild(oDom.CreateElement("EMail")).InnerText = oInstance.UsrProperties.EMail;
                    XmlNode oAttributes = oInstanceNode.AppendChild(oDom.CreateElement("Attributes"));
                    // Each attribute log of the instance becomes one Attribute element holding its
                    // id and value.
                    foreach (AttributeBE oAttribute in oInstance.AtrLogs)
                    {
                        XmlNode oAttributeNode = oAttributes.AppendChild(oDom.CreateElement("Attribute"));
                        oAttributeNode.AppendChild(oDom.CreateElement("AtrId")).InnerText = oAttribute.AtrId;
                        oAttributeNode.AppendChild(oDom.CreateElement("AtrValue")).InnerText = oAttribute.AtrValue;
                    }
                }
            }
            return oDom;
        }
    }
}
