/*
 * Collects connector definitions from the menu XML of a user's profiles into one Functions
 * document, returned as a string. The two public methods differ only in the XPath they hand to
 * GetAll: one selects Function nodes under an activity's BusinessProcessProperties, the other
 * under the menu item with a given Key. GetAll keeps the profile rows of the requested process and
 * version that have a definition, then copies in each matching node that is not already present.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.DAC;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Functions: the functions (009 InstanceInfoCOMFactory creates it and calls nothing).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Functions")]
    public class Functions
    {
        /// <summary>
        /// The connectors (Functions/Function) of the profile's menu items of the activity.
        /// </summary>
        public string GetAllByAct(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId,
            object pvSubProId, object pvActId, string pszLanguageId)
        {
            // The ids are converted with Convert.ToInt64, so numeric COM variants format as whole
            // numbers. For example, ActId 12 with SubProId 3 selects [ActId='12' and
            // SubProId='3'].
            return GetAll(pszOrgId, pszUoId, pszPrfId, pszUsrId, pvPngId, pvVersionId, string.Format(
                "//MenuItem/BusinessProcessProperties[ActId='{0}' and SubProId='{1}']/Functions/Function", Convert.ToInt64(pvActId), Convert.ToInt64(pvSubProId)));
        }

        /// <summary>
        /// The connectors (Functions/Function) of the profile's menu item NodeKey.
        /// </summary>
        public string GetAllByKey(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId,
            string pszNodeKey, string pszLanguageId)
        {
            return GetAll(pszOrgId, pszUoId, pszPrfId, pszUsrId, pvPngId, pvVersionId, string.Format(
                "//MenuItem[Key='{0}']/BusinessProcessProperties/Functions/Function", pszNodeKey));
        }

        private static string GetAll(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, object pvPngId, object pvVersionId, string pszXPath)
        {
            XmlDocument oDom = new XmlDocument();
            XmlNode xnFunctions = oDom.AppendChild(oDom.CreateElement("Functions"));
            // Mode 1 asks for the given profile's own menus. Rows for other processes or versions
            // are skipped by the test below.
            foreach (DataRow oRow in BprProfiles.BPI_TV_ProfilesGetByUsr(pszOrgId, pszUoId, pszPrfId, pszUsrId, 1).Rows)
            {
                if (Convert.ToInt64(oRow["PngId"]) == Convert.ToInt64(pvPngId) && Convert.ToInt64(oRow["VersionId"]) == Convert.ToInt64(pvVersionId) && oRow["PrfDefinition"] != DBNull.Value)
                {
                    XmlDocument oProfile = new XmlDocument();
                    // PrfDefinition holds the menu XML as UTF-16 bytes.
                    oProfile.LoadXml(Encoding.Unicode.GetString((byte[])oRow["PrfDefinition"]));
                    foreach (XmlNode xnFunction in oProfile.SelectNodes(pszXPath))
                    {
                        // Duplicates are detected by Properties/Id, and the first copy found wins.
                        // Every matched Function must carry Properties/Id.
                        if (xnFunctions.SelectSingleNode(string.Format("Function[Properties/Id='{0}']", xnFunction.SelectSingleNode("Properties/Id").InnerText)) == null)
                        {
                            xnFunctions.AppendChild(oDom.ImportNode(xnFunction, true));
                        }
                    }
                }
            }
            // When nothing matches, the result is just an empty <Functions /> element.
            return oDom.OuterXml;
        }
    }
}
