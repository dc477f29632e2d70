using System;
using System.Collections.Generic;
using System.Xml;
using JALREVIK.BPMSuite.Common.DAC;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Trace: the activity trace (009 ActivityInfoBL, InstanceInfoBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Trace")]
    public class Trace
    {
        private const String CONST_XPathActivityProfiles = "JalrevikBPEngine/BusinessProcess/Profiles/Profile[.//MenuItems/MenuItem[Type='Activity' or Type='Initial_Activity']/BusinessProcessProperties/ActId='{0}']";

        /// <summary>
        /// The profiles whose menu of the process version holds the activity, with their user-manager
        /// description: Profiles/Profile/Properties/(ProfId, ProfDescription).
        /// </summary>
        public String ActivityAssignedProfilesUsersGet(Object pvPngId, Object pvVersionId, Object pvActId)
        {
            Int64 plngPngId = Convert.ToInt64(pvPngId), plngVersionId = Convert.ToInt64(pvVersionId), plngActId = Convert.ToInt64(pvActId);
            XmlDocument oResult = new XmlDocument();
            XmlElement oProfiles = oResult.CreateElement("Profiles");
            oResult.AppendChild(oProfiles);
            foreach (String strPrfId in ActivityAssignedProfiles(plngPngId, plngVersionId, plngActId))
            {
                var oUsrProfiles = new Jalrevik.ProfInterface.Engine().GetOne(strPrfId);
                XmlElement oProperties = oResult.CreateElement("Properties");
                oProperties.AppendChild(oResult.CreateElement("ProfId")).InnerText = strPrfId;
                oProperties.AppendChild(oResult.CreateElement("ProfDescription")).InnerText = oUsrProfiles.Count > 0 ? oUsrProfiles[0].ProfDescription : String.Empty;
                oProfiles.AppendChild(oResult.CreateElement("Profile")).AppendChild(oProperties);
            }
            return oResult.OuterXml;
        }

        /// <summary>
        /// The ids of the profiles whose menu of the process version holds the activity.
        /// </summary>
        internal static List<String> ActivityAssignedProfiles(Int64 plngPngId, Int64 plngVersionId, Int64 plngActId)
        {
            List<String> lstPrfIds = new List<String>();
            String strDefinition = BprBusinessProcess.BPI_EN_BusinessProcessGetOne(plngPngId, plngVersionId);
            if (!String.IsNullOrEmpty(strDefinition))
            {
                XmlDocument oDefinition = new XmlDocument();
                oDefinition.LoadXml(strDefinition);
                foreach (XmlNode oProfile in oDefinition.DocumentElement.SelectNodes(String.Format(CONST_XPathActivityProfiles, plngActId)))
                    lstPrfIds.Add(oProfile.SelectSingleNode("PrfId").InnerText.Trim());
            }
            return lstPrfIds;
        }
    }
}
