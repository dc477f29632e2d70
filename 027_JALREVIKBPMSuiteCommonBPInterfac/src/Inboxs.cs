using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Xml;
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
            bool bMerge = poFilterMerge == null || poFilterMerge is Missing || Convert.ToBoolean(poFilterMerge);
            if (bMerge && !string.IsNullOrEmpty(pszNodeKey))
            {
                foreach (DataRow oRow in BprProfiles.BPI_TV_ProfilesGetByUsr(pszOrgId, pszUoId, pszPrfId, pszUsrId, 1).Rows)
                {
                    if (Convert.ToInt64(oRow["PngId"]) == lPngId && Convert.ToInt64(oRow["VersionId"]) == lVersionId && oRow["PrfDefinition"] != DBNull.Value)
                    {
                        XmlDocument oProfile = new XmlDocument();
                        oProfile.LoadXml(Encoding.Unicode.GetString((byte[])oRow["PrfDefinition"]));
                        AddFilters(oFilters, oProfile.SelectNodes(string.Format("//MenuItem[Key='{0}']/BusinessProcessProperties/Filters/Filter", pszNodeKey)));
                    }
                }
            }
            if (poCharacteristics != null && !(poCharacteristics is Missing))
            {
                XmlDocument oUser = new XmlDocument();
                oUser.LoadXml(poCharacteristics as string ?? (string)poCharacteristics.GetType().GetProperty("xml").GetValue(poCharacteristics, null));
                AddFilters(oFilters, oUser.SelectNodes("//Filters/Filter"));
            }
            oFilters.Append("</Filters>");
            return BprProfiles.BPI_EN_InboxGetCant(lPngId, lVersionId, Convert.ToInt64(pvSubProId), Convert.ToInt64(pvActId), oFilters.ToString()).ToString();
        }

        private static void AddFilters(StringBuilder poFilters, XmlNodeList poFilterNodes)
        {
            foreach (XmlNode xnFilter in poFilterNodes)
            {
                XmlNode xnEval = xnFilter.SelectSingleNode("EvalType");
                if (xnEval == null || xnEval.InnerText.Trim() == "=" || xnEval.InnerText.Trim() == string.Empty)
                {
                    poFilters.Append(xnFilter.OuterXml);
                }
            }
        }
    }
}
