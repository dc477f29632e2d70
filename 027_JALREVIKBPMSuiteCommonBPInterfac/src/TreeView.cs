/*
 * Builds the process tree XML from the rows returned by BPI_TV_ProfilesGetByUsr. Consecutive rows
 * with the same PngId share one BusinessProcess element, so the grouping relies on the rows
 * arriving ordered by process. Each row's top-level menu items are copied either straight into the
 * process's MenuItems (mode 1) or under a Profile_Node for that row's profile. Description picks
 * the language-specific name and falls back to the plain one. Add creates and appends every
 * element.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.DAC;

namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.TreeView: the process tree (009 TreeViewBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.TreeView")]
    public class TreeView
    {
        /// <summary>
        /// The tree of the active process versions the profile (TVMode 1), every profile of the user (0) or those
        /// of the user in the organization (2) holds: BusinessProcesses/BusinessProcess (Properties: PngId,
        /// VersionId, Description in the language) with the profile's menu items, under a Profile_Node per
        /// profile (Properties: OrgId, UoId, PrfId) when the tree is the user's; the delegates' node when asked.
        /// </summary>
        public string TreeViewGetXml(string pszOrgId, string pszUoId, string pszPrfId, string pszUsrId, string pszLanguageId, int piTVMode, bool pbDelegates)
        {
            XmlDocument oDom = new XmlDocument();
            XmlElement xeRoot = oDom.CreateElement("BusinessProcesses");
            oDom.AppendChild(xeRoot);
            XmlElement xeBP = null;
            foreach (DataRow oRow in BprProfiles.BPI_TV_ProfilesGetByUsr(pszOrgId, pszUoId, pszPrfId, pszUsrId, piTVMode).Rows)
            {
                // A new BusinessProcess is started only when the PngId differs from the previous
                // row's; VersionId is not compared. For example, PngIds 5,5,6 give two processes,
                // while 5,6,5 give three.
                if (xeBP == null || xeBP.SelectSingleNode("Properties/PngId").InnerText != oRow["PngId"].ToString())
                {
                    xeBP = Add(xeRoot, "BusinessProcess", null);
                    XmlElement xeProps = Add(xeBP, "Properties", null);
                    Add(xeProps, "PngId", oRow["PngId"].ToString());
                    Add(xeProps, "VersionId", oRow["VersionId"].ToString());
                    Add(xeProps, "Description", Description(oRow, pszLanguageId));
                    Add(xeBP, "MenuItems", null);
                }
                XmlNode xnMenuItems = xeBP.SelectSingleNode("MenuItems");
                // In modes other than 1, each row gets its own Profile_Node, labelled with the
                // PrfId, and its menu items go into that node's MenuItems.
                if (piTVMode != 1)
                {
                    XmlElement xeNode = Add((XmlElement)xnMenuItems, "MenuItem", null);
                    Add(xeNode, "Type", "Profile_Node");
                    Add(xeNode, "Description", oRow["PrfId"].ToString());
                    XmlElement xeProps = Add(xeNode, "Properties", null);
                    Add(xeProps, "OrgId", oRow["OrgId"].ToString());
                    Add(xeProps, "UoId", oRow["UoId"].ToString());
                    Add(xeProps, "PrfId", oRow["PrfId"].ToString());
                    // From here on, the imports for this row go under the profile node instead of
                    // the process.
                    xnMenuItems = Add(xeNode, "MenuItems", null);
                }
                // A row without a definition still leaves its process, or its profile node, in the
                // tree, just without menu items.
                if (oRow["PrfDefinition"] != DBNull.Value)
                {
                    XmlDocument oProfile = new XmlDocument();
                    oProfile.LoadXml(Encoding.Unicode.GetString((byte[])oRow["PrfDefinition"]));
                    // Only the direct MenuItem children of the root Profile/MenuItems are
                    // imported, together with everything beneath them.
                    foreach (XmlNode xnItem in oProfile.SelectNodes("Profile/MenuItems/MenuItem"))
                    {
                        xnMenuItems.AppendChild(oDom.ImportNode(xnItem, true));
                    }
                }
            }
            // When delegates are requested, the delegates' node is an empty MenuItem with an empty
            // MenuItems child, appended after all the processes.
            if (pbDelegates)
            {
                Add(Add(xeRoot, "MenuItem", null), "MenuItems", null);
            }
            return oDom.OuterXml;
        }

        private static string Description(DataRow poRow, string pszLanguageId)
        {
            if (poRow["PngExtendedDescription"] != DBNull.Value)
            {
                XmlDocument oDesc = new XmlDocument();
                oDesc.LoadXml(Encoding.Unicode.GetString((byte[])poRow["PngExtendedDescription"]));
                // The extended description is UTF-16 XML and is matched by LanguageId. If no
                // description exists for that language, the plain description is used instead.
                XmlNode xnDesc = oDesc.SelectSingleNode(string.Format("//Languages/Language[LanguageId='{0}']/Description", pszLanguageId));
                if (xnDesc != null)
                {
                    return xnDesc.InnerText;
                }
            }
            // A DBNull PngDescription becomes an empty string.
            return poRow["PngDescription"].ToString();
        }

        private static XmlElement Add(XmlElement poParent, string pszName, string pszText)
        {
            XmlElement xeNode = poParent.OwnerDocument.CreateElement(pszName);
            // A null text leaves the element empty, which is how container elements are created.
            if (pszText != null)
            {
                xeNode.InnerText = pszText;
            }
            poParent.AppendChild(xeNode);
            return xeNode;
        }
    }
}
