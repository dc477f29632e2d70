/*
 * Answers inbox queries from COM callers by combining profile menu definitions from BprProfiles
 * with instance data from BprInstSubProActivity and BprInstAttributes. Filters arrive either as an
 * XML string or as a COM DOM object that is read through its xml property. AddFilters keeps only
 * the equality filters and concatenates them into the Filters string that the stored procedures
 * receive. MenuActivities reduces a profile definition to an ActId→SubProId map. That map is used
 * both to check whether a profile holds an activity and to list every inbox. The node methods
 * return MSXML DOM objects converted by Dom, and optional arguments are read through Option.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Inboxs: the inboxes (009 InboxBL, InstanceInfoBL, InstancesViewerBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Inboxs")]
    public class Inboxs
    {
        /// <summary>
        /// How many live instances wait in the activity's inbox: those the filters (Filter: AtrId, AtrValue,
        /// EvalType '=') of the profile's menu node NodeKey select, with the user's own filters (poCharacteristics,
        /// a Filters node) merged in, or in their place when poFilterMerge is false.
        /// </summary>
        public string InboxGetCant(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId,
            object pvSubProId, object pvActId, string pszDescription, object poCharacteristics, object poFilterMerge = null,
            string pszLanguageId = null, string pszNodeKey = null)
        {
            long lPngId = Convert.ToInt64(pvPngId), lVersionId = Convert.ToInt64(pvVersionId);
            StringBuilder oFilters = new StringBuilder("<Filters>");
            // An omitted argument (null or Missing) means merge. Passing false drops the profile
            // filters, so only the user's filters are sent.
            bool bMerge = poFilterMerge == null || poFilterMerge is Missing || Convert.ToBoolean(poFilterMerge);
            // Profile filters are read only when merging is on and a node key is given.
            if (bMerge && !string.IsNullOrEmpty(pszNodeKey))
            {
                foreach (DataRow oRow in BprProfiles.BPI_TV_ProfilesGetByUsr(pszOrgId, pszUoId, pszPrfId, pszUsrId, 1).Rows)
                {
                    if (Convert.ToInt64(oRow["PngId"]) == lPngId && Convert.ToInt64(oRow["VersionId"]) == lVersionId && oRow["PrfDefinition"] != DBNull.Value)
                    {
                        XmlDocument oProfile = new XmlDocument();
                        oProfile.LoadXml(Encoding.Unicode.GetString((byte[])oRow["PrfDefinition"]));
                        // Each matching profile row appends its filters. If several rows match,
                        // their filters are all appended as they are.
                        AddFilters(oFilters, oProfile.SelectNodes(string.Format("//MenuItem[Key='{0}']/BusinessProcessProperties/Filters/Filter", pszNodeKey)));
                    }
                }
            }
            if (poCharacteristics != null && !(poCharacteristics is Missing))
            {
                XmlDocument oUser = new XmlDocument();
                // The input may be a plain string or any object exposing an xml property, read
                // through reflection (for example an MSXML DOM).
                oUser.LoadXml(poCharacteristics as string ?? (string)poCharacteristics.GetType().GetProperty("xml").GetValue(poCharacteristics, null));
                AddFilters(oFilters, oUser.SelectNodes("//Filters/Filter"));
            }
            oFilters.Append("</Filters>");
            // The count comes back as text, e.g. "3".
            return BprProfiles.BPI_EN_InboxGetCant(lPngId, lVersionId, Convert.ToInt64(pvSubProId), Convert.ToInt64(pvActId), oFilters.ToString()).ToString();
        }

        /// <summary>
        /// COM member (009 InstanceInfoBL): the instance poOptions[12] (InsId) as the activity's inbox of the profile
        /// shows it: Inbox/Instances/Instance/Properties (Id, Description, From/UsrProperties/UsrId, Started, DueLog),
        /// when the profile's menu of the process version holds the activity and the instance waits there (has left it,
        /// when poOptions[22] asks the historic); Instances empty otherwise. poOptions[0] is the language.
        /// </summary>
        public object InboxGetOneNode(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId,
            object pvSubProId, object pvActId, params object[] poOptions)
        {
            long lPngId = Convert.ToInt64(pvPngId), lVersionId = Convert.ToInt64(pvVersionId), lActId = Convert.ToInt64(pvActId);
            // The instance id defaults to 0 and the historic flag to false when those options are
            // missing.
            long lInsId = Convert.ToInt64(Option(poOptions, 12, 0));
            bool bHistoric = Convert.ToBoolean(Option(poOptions, 22, false));
            XmlDocument oDom = new XmlDocument();
            XmlNode xnInbox = oDom.AppendChild(oDom.CreateElement("Inbox"));
            XmlNode xnInstances = xnInbox.AppendChild(oDom.CreateElement("Instances"));
            bool bHolds = false;
            foreach (DataRow oRow in BprProfiles.BPI_TV_ProfilesGetByUsr(pszOrgId, pszUoId, pszPrfId, pszUsrId, 1).Rows)
            {
                // Because of |=, one matching row is enough. A row with no definition contributes
                // an empty map and so never matches.
                bHolds |= Convert.ToInt64(oRow["PngId"]) == lPngId && Convert.ToInt64(oRow["VersionId"]) == lVersionId
                    && MenuActivities(oRow["PrfDefinition"]).ContainsKey(lActId);
            }
            // The instance is read only when the activity is actually in the profile's menu.
            BprInstSubProActivityBE oInstance = bHolds ? BprInstSubProActivity.BPI_EN_InstanceGetOne(lPngId, lVersionId, Convert.ToInt64(pvSubProId), lActId, lInsId) : null;
            // State 1 counts as waiting. With bHistoric false, only a state-1 instance is shown;
            // with bHistoric true, only an instance in any other state is shown.
            if (oInstance != null && (oInstance.ISPAState == 1) != bHistoric)
            {
                XmlNode xnProps = xnInstances.AppendChild(oDom.CreateElement("Instance")).AppendChild(oDom.CreateElement("Properties"));
                xnProps.AppendChild(oDom.CreateElement("Id")).InnerText = lInsId.ToString();
                xnProps.AppendChild(oDom.CreateElement("Description")).InnerText = InstanceDescription(lPngId, lVersionId, lActId, lInsId, Option(poOptions, 0, null) as string);
                xnProps.AppendChild(oDom.CreateElement("From")).AppendChild(oDom.CreateElement("UsrProperties")).AppendChild(oDom.CreateElement("UsrId")).InnerText = oInstance.UsrId;
                // "s" writes the sortable ISO 8601 form with no time zone.
                xnProps.AppendChild(oDom.CreateElement("Started")).InnerText = oInstance.ISPADate.ToString("s");
                XmlNode xnDue = xnProps.AppendChild(oDom.CreateElement("DueLog"));
                // DueLog is stored as UTF-16 bytes. Trailing NUL characters are trimmed before the
                // text is parsed as inner XML. An empty DueLog leaves the element empty.
                if (oInstance.DueLog != null && oInstance.DueLog.Length > 0)
                    xnDue.InnerXml = Encoding.Unicode.GetString(oInstance.DueLog).TrimEnd('\0');
            }
            return Dom(oDom);
        }

        /// <summary>
        /// COM member (009 InstancesViewerBL): every inbox of the process version, a menu node of a profile that holds an
        /// activity, with the instances waiting there (poOptions[13] 4) or that have left it (8), whose process instance
        /// has the '=' filters' values (poOptions[5], a Filters node): InstanceViewer/Inboxs/Inbox/Instances/Instance/
        /// Properties (Id, Description, ActId, SubProId, PngId, VersionId, OrgId, UoId, PrfId). poOptions[0] is the language.
        /// </summary>
        public object InboxGetAllNode(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId,
            object pvSubProId, object pvActId, params object[] poOptions)
        {
            long lPngId = Convert.ToInt64(pvPngId), lVersionId = Convert.ToInt64(pvVersionId);
            StringBuilder oFilters = new StringBuilder("<Filters>");
            // Only the caller's filters at index 5 apply here; no profile filters are added.
            object oUserFilters = Option(poOptions, 5, null);
            if (oUserFilters != null)
            {
                XmlDocument oUser = new XmlDocument();
                oUser.LoadXml(oUserFilters as string ?? (string)oUserFilters.GetType().GetProperty("xml").GetValue(oUserFilters, null));
                AddFilters(oFilters, oUser.SelectNodes("//Filters/Filter"));
            }
            oFilters.Append("</Filters>");
            // The flag is true unless poOptions[13] is exactly 8. Any other value, including the
            // default 4, asks for waiting instances.
            DataTable dtInstances = BprInstSubProActivity.BPI_EN_InstancesGetAllByPng(lPngId, lVersionId, Convert.ToInt64(pvSubProId), Convert.ToInt64(pvActId),
                Convert.ToInt32(Option(poOptions, 13, 4)) != 8, oFilters.ToString());
            XmlDocument oDom = new XmlDocument();
            XmlNode xnInboxs = oDom.AppendChild(oDom.CreateElement("InstanceViewer")).AppendChild(oDom.CreateElement("Inboxs"));
            // This loops over every profile of the version, not only the caller's profiles.
            foreach (DataRow oProfile in BprProfiles.BPI_EN_ProfilesGetAllByPng(lPngId, lVersionId).Rows)
            {
                foreach (KeyValuePair<long, long> oAct in MenuActivities(oProfile["PrfDefinition"]))
                {
                    // One Inbox is added for each profile and activity pair, even when no instance
                    // matches. An activity found in two profiles therefore lists the same
                    // instances twice.
                    XmlNode xnInstances = xnInboxs.AppendChild(oDom.CreateElement("Inbox")).AppendChild(oDom.CreateElement("Instances"));
                    // A SubProId of 0 means ProId is not restricted. For example, ActId 7 with
                    // SubProId 3 gives the filter "ActId = 7 AND ProId = 3".
                    foreach (DataRow oRow in dtInstances.Select("ActId = " + oAct.Key + (oAct.Value > 0 ? " AND ProId = " + oAct.Value : "")))
                    {
                        XmlNode xnProps = xnInstances.AppendChild(oDom.CreateElement("Instance")).AppendChild(oDom.CreateElement("Properties"));
                        long lInsId = Convert.ToInt64(oRow["InsId"]);
                        // The description is built separately for each row, which reads the
                        // activity definition and the instance attributes every time. The array
                        // order fixes the element order of Properties.
                        string[,] aValues = { { "Id", lInsId.ToString() }, { "Description", InstanceDescription(lPngId, lVersionId, oAct.Key, lInsId, Option(poOptions, 0, null) as string) },
                            { "ActId", oRow["ActId"].ToString() }, { "SubProId", oRow["ProId"].ToString() }, { "PngId", lPngId.ToString() }, { "VersionId", lVersionId.ToString() },
                            { "OrgId", oProfile["OrgId"].ToString() }, { "UoId", oProfile["UoId"].ToString() }, { "PrfId", oProfile["PrfId"].ToString() } };
                        for (int i = 0; i < aValues.GetLength(0); i++)
                            xnProps.AppendChild(oDom.CreateElement(aValues[i, 0])).InnerText = aValues[i, 1];
                    }
                }
            }
            return Dom(oDom);
        }

        /// <summary>The activities (ActId, SubProId) of a profile's menu (PrfDefinition, Unicode XML).</summary>
        private static Dictionary<long, long> MenuActivities(object poPrfDefinition)
        {
            Dictionary<long, long> oActs = new Dictionary<long, long>();
            // A null or DBNull definition yields an empty map, so the profile holds no activities.
            if (poPrfDefinition == null || poPrfDefinition == DBNull.Value)
                return oActs;
            XmlDocument oProfile = new XmlDocument();
            oProfile.LoadXml(Encoding.Unicode.GetString((byte[])poPrfDefinition));
            // Only Activity and Initial_Activity items that carry an ActId are counted.
            foreach (XmlNode xnProps in oProfile.SelectNodes("//MenuItem[Type='Activity' or Type='Initial_Activity']/BusinessProcessProperties[ActId]"))
            {
                XmlNode xnSubPro = xnProps.SelectSingleNode("SubProId");
                // A repeated ActId overwrites the earlier entry. A missing or empty SubProId is
                // stored as 0.
                oActs[Convert.ToInt64(xnProps.SelectSingleNode("ActId").InnerText)] = xnSubPro == null || xnSubPro.InnerText == "" ? 0 : Convert.ToInt64(xnSubPro.InnerText);
            }
            return oActs;
        }

        /// <summary>The activity's instance description (InsDescription, in the language) with its DataRiver("AtrId") values.</summary>
        private static string InstanceDescription(long plPngId, long plVersionId, long plActId, long plInsId, string pszLanguageId)
        {
            XmlNode xnAct = Engine.ActivityGetOneNode(plPngId, plVersionId, plActId, null);
            XmlNode xnLanguages = xnAct == null ? null : xnAct.SelectSingleNode("InsDescription/Languages");
            // If the activity or its InsDescription/Languages node is missing, the description is
            // empty.
            if (xnLanguages == null)
                return string.Empty;
            string szDescription = JALREVIK.BPMSuite.Common.Common.XMLFunctions.xmlLanguageGetOneDesc(xnLanguages.OuterXml, pszLanguageId);
            // Each DataRiver("AtrId") is replaced by that attribute's value, and placeholders left
            // unresolved are then removed. For example, Order DataRiver("12") becomes Order A-5
            // when attribute 12 holds A-5.
            if (szDescription.Contains("DataRiver(\""))
            {
                foreach (var oAttribute in BprInstAttributes.BPE_AT_DataRiverGetAllByInsId(plInsId))
                    szDescription = szDescription.Replace("DataRiver(\"" + oAttribute.AtrId + "\")", oAttribute.AtrValue);
                szDescription = System.Text.RegularExpressions.Regex.Replace(szDescription, "DataRiver\\(\"[^\"]*\"\\)", string.Empty);
            }
            return szDescription;
        }

        private static object Option(object[] poOptions, int piIndex, object poDefault)
        {
            // An option is absent when the array is null or too short, or when the entry is null
            // or Missing. In those cases the default is returned.
            return poOptions == null || poOptions.Length <= piIndex || poOptions[piIndex] == null || poOptions[piIndex] is Missing ? poDefault : poOptions[piIndex];
        }

        private static object Dom(XmlDocument poDom)
        {
            // The result is converted by serializing the XmlDocument and reloading it into an
            // MSXML2 DOMDocument, which is the DOM type COM callers get.
            MSXML2.DOMDocument oDom = new MSXML2.DOMDocument();
            oDom.loadXML(poDom.OuterXml);
            return oDom;
        }

        private static void AddFilters(StringBuilder poFilters, XmlNodeList poFilterNodes)
        {
            foreach (XmlNode xnFilter in poFilterNodes)
            {
                XmlNode xnEval = xnFilter.SelectSingleNode("EvalType");
                // A filter is kept when its EvalType is missing, blank after trimming, or "=".
                // Every other operator is dropped.
                if (xnEval == null || xnEval.InnerText.Trim() == "=" || xnEval.InnerText.Trim() == string.Empty)
                {
                    poFilters.Append(xnFilter.OuterXml);
                }
            }
        }
    }
}
