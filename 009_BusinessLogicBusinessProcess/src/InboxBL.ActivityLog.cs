/*
 * Loads an activity's definition and its instance log rows through stored procedures on the
 * caller's connection and transaction. GetActivityProperties decodes the stored activity XML and
 * copies its description, execution type, type, due settings and work days into a caller-supplied
 * properties object. The description is localized: it prefers the requested language and otherwise
 * uses the language marked as default. InstanceLogActivityGetByPngInsId picks one of two log
 * procedures from a flag and returns the rows unchanged.
 */
#region Using Directives
using BusinessEntities.BusinessProcess.Inbox;
using BusinessEntities.Common;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using JALREVIK.BPMSuite.Common.BPInterface;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using Jalrevik.UsrSettings;
using System.Linq;
using System.Xml;
using System.Text;
using System.Collections;
using JALREVIK.BPMSuite.Common.LantaNix;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Caching;

#endregion Using Directives

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BaseBL, IInboxBL
    {
        /// <summary>
        /// When no row is found or its definition is null, poProperties is left untouched;
        /// poProperties.WorkDays must already exist, because entries are appended to it.
        /// </summary>
        private void GetActivityProperties(IDbConnection cnn, IDbTransaction tran, int piPngId, int piVersionId, int iActId, string pszLanguageId, PropertiesBE poProperties)
        {
            string sActivityname = string.Empty;
            var result = cnn.Query("BPI_EN_ActivityGetOne", new { PngId = piPngId, VersionId = piVersionId, ActId = iActId }, tran
                    , true, null, CommandType.StoredProcedure);
            var row = result.FirstOrDefault();
            if (row != null &&
                row.ActDefinition != null)
            {
                XmlDocument xmlActDefinition = new XmlDocument();
                // The definition column holds UTF-16 bytes, decoded with Encoding.Unicode; LoadXml
                // throws if the text is not well-formed XML.
                xmlActDefinition.LoadXml(Encoding.Unicode.GetString((byte[])row.ActDefinition));
                // First pass takes the first Language whose LanguageId text matches exactly and
                // case-sensitively; a match with no Description node lets the search continue.
                if (!string.IsNullOrEmpty(pszLanguageId))
                {
                    foreach (XmlNode xnLanguages in xmlActDefinition.SelectNodes("/Activity/Description/Languages/Language"))
                    {
                        XmlNode xnLanguageId = xnLanguages.SelectSingleNode("LanguageId");
                        if (xnLanguageId != null &&
                            xnLanguageId.InnerText == pszLanguageId)
                        {
                            XmlNode xnDescription = xnLanguages.SelectSingleNode("Description");
                            if (xnDescription != null)
                            {
                                sActivityname = xnDescription.InnerText;
                                break;
                            }
                        }
                    }
                }
                // The fallback also runs when the matched Description is empty, so with languages
                // en (Default=1) and es, a request for "fr" or "" yields the en text.
                if (string.IsNullOrEmpty(sActivityname))
                {
                    foreach (XmlNode xnLanguages in xmlActDefinition.SelectNodes("/Activity/Description/Languages/Language"))
                    {
                        XmlNode xnDefault = xnLanguages.SelectSingleNode("Default");
                        if (xnDefault != null &&
                            xnDefault.InnerText == "1")
                        {
                            XmlNode xnDescription = xnLanguages.SelectSingleNode("Description");
                            if (xnDescription != null)
                            {
                                sActivityname = xnDescription.InnerText;
                                break;
                            }
                        }
                    }
                }
                // If neither pass finds a description, ActDescription is set to an empty string
                // rather than kept.
                poProperties.ActDescription = sActivityname;
                XmlNode xnExecutionType = xmlActDefinition.SelectSingleNode("/Activity/ExecutionType");
                if (xnExecutionType != null)
                {
                    poProperties.ExecutionType = xnExecutionType.InnerText;
                }
                XmlNode xnType = xmlActDefinition.SelectSingleNode("/Activity/Type");
                if (xnType != null)
                {
                    poProperties.Type = xnType.InnerText;
                }
                XmlNode xnDue = xmlActDefinition.SelectSingleNode("/Activity/Due");
                if (xnDue != null)
                {
                    XmlNode xnDueTime = xnDue.SelectSingleNode("DueTime");
                    // Empty text or "0" is skipped, so an existing DueTime on poProperties is
                    // kept.
                    if (xnDueTime != null &&
                        !string.IsNullOrEmpty(xnDueTime.InnerText) &&
                        xnDueTime.InnerText != "0")
                    {
                        poProperties.DueTime = xnDueTime.InnerText;
                    }
                    XmlNode xnUnitDueTime = xnDue.SelectSingleNode("UnitDueTime");
                    if (xnUnitDueTime != null &&
                        !string.IsNullOrEmpty(xnUnitDueTime.InnerText))
                    {
                        poProperties.UnitDueTime = xnUnitDueTime.InnerText;
                    }
                    XmlNodeList xnWorkDays = xnDue.SelectNodes("WorkDays/WorkDay");
                    if (xnWorkDays != null)
                    {
                        foreach (XmlNode xnWorkDay in xnWorkDays)
                        {
                            // Missing child nodes leave the WorkDayBE defaults; non-numeric text
                            // makes Convert.ToInt32 or long.Parse throw and stops the whole
                            // method.
                            WorkDayBE oWorkDay = new WorkDayBE();
                            XmlNode xnWeekPosition = xnWorkDay.SelectSingleNode("WeekPosition");
                            if (xnWeekPosition != null)
                            {
                                oWorkDay.WeekPosition = Convert.ToInt32(xnWeekPosition.InnerText);
                            }
                            XmlNode xnStartWorkTime = xnWorkDay.SelectSingleNode("StartWorkTime");
                            if (xnStartWorkTime != null)
                            {
                                // The stored number is passed as the second argument of
                                // TimeLongToDateTime, with 0 as the first.
                                oWorkDay.StartWorkTime = TimeLongToDateTime(0, long.Parse(xnStartWorkTime.InnerText));
                            }
                            XmlNode xnEndWorkTime = xnWorkDay.SelectSingleNode("EndWorkTime");
                            if (xnEndWorkTime != null)
                            {
                                oWorkDay.EndWorkTime = TimeLongToDateTime(0, long.Parse(xnEndWorkTime.InnerText));
                            }
                            // Work days are added, not replaced, so calling twice with the same
                            // object duplicates them.
                            poProperties.WorkDays.Add(oWorkDay);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Returns the activity log rows for a process instance, subprocess instance and activity,
        /// as dynamic Dapper rows.
        /// </summary>
        private IEnumerable<dynamic> InstanceLogActivityGetByPngInsId(IDbConnection pCnn, IDbTransaction tran, int piInsId, int iSubProId, int iActId, string szInstanceHistoryPngInsId, bool pbApplyOrder)
        {
            // Both procedures get the same parameters; pbApplyOrder only chooses the Ex procedure.
            string szDataBaseProc = pbApplyOrder ? "BPI_EN_InstanceLogActivityGetByPngInsIdEx" : "BPI_EN_InstanceLogActivityGetByPngInsId";
            // The history id string goes to OriginSubprocessInsId and the subprocess id to
            // PsubprocessInsId; buffered is true, so rows are read fully before return.
            var ilActivities = pCnn.Query(szDataBaseProc, new { OriginSubprocessInsId = szInstanceHistoryPngInsId, PsubprocessInsId = iSubProId, iActivityId = iActId, PiInstanceId = piInsId }
                       , tran, true, null, CommandType.StoredProcedure);
            return ilActivities;
        }
    }
}
