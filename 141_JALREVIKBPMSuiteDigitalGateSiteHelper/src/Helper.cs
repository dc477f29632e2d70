using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;

namespace JALREVIK.BPMSuite.DigitalGate.SiteHelper
{
    /// <summary>
    /// Site helpers of the DigitalGate portal: service and node-type names, the process and
    /// catalog trees of the master page and their state. A tree node's Value holds its data as
    /// "Name=Value" pairs joined by "||", which the master page turns into query-string text.
    /// </summary>
    public static class Helper
    {
        public const string ServiceId_BusinessProcess = "BusinessProcess";
        public const string ServiceId_Analyze = "Analyze";
        public const string ServiceId_Sensors = "Sensors";
        public const string ServiceId_DeepView = "DeepView";
        public const string ServiceId_SDB = "SDB";
        public const string ServiceId_BusinessMonitor = "BusinessMonitor";

        public const string NodeType_BusinessProcess = "BUSINESSPROCESS";
        public const string NodeType_Activity = "ACTIVITY";
        public const string NodeType_InitialActivity = "INITIAL_ACTIVITY";
        public const string NodeType_MenuItem = "MENUITEM";
        public const string NodeType_AppNet = "APPNET";

        /// <summary>Upper-case text of the Business Process service's caption.</summary>
        public const string SL_BusinessProcess = "BUSINESS PROCESS";

        private const string c_SEPARATOR = "||";

        /// <summary>The application's virtual path, always ending in "/".</summary>
        public static string GetApplicationPath()
        {
            string szPath = HttpContext.Current.Request.ApplicationPath;
            return szPath.EndsWith("/") ? szPath : szPath + "/";
        }

        /// <summary>The value of one pair of a node Value; empty when the name is absent.</summary>
        public static string GetParam(string pszName, string pszNodeValue)
        {
            foreach (string szPair in (pszNodeValue ?? string.Empty).Split(new[] { c_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = szPair.IndexOf('=');
                if (i > 0 && szPair.Substring(0, i) == pszName)
                {
                    return szPair.Substring(i + 1);
                }
            }
            return string.Empty;
        }

        /// <summary>Index of the grid column with this sort expression, -1 when there is none.</summary>
        public static int GetCellIndex(GridView poGrid, string pszSortExpression)
        {
            for (int i = 0; i < poGrid.Columns.Count; i++)
            {
                if (poGrid.Columns[i].SortExpression == pszSortExpression)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Fills the tree from the process tree XML (BusinessProcesses/BusinessProcess with
        /// Properties and nested MenuItems). Menu items without their own Properties take the
        /// given organization, unit and profile; their values begin with the separator, as the
        /// master page appends them to the encrypted query string.
        /// </summary>
        public static void FillBPTree(TreeView poTree, string pszXml, string pszOrgId, string pszUoId, string pszPrfId)
        {
            poTree.Nodes.Clear();
            XmlDocument oDom = new XmlDocument();
            oDom.LoadXml(pszXml);
            foreach (XmlNode oBP in oDom.SelectNodes("BusinessProcesses/BusinessProcess"))
            {
                string szPngId = oBP.SelectSingleNode("Properties/PngId").InnerText;
                string szVersionId = oBP.SelectSingleNode("Properties/VersionId").InnerText;
                string szPngDesc = oBP.SelectSingleNode("Properties/Description").InnerText;
                TreeNode oNode = new TreeNode(szPngDesc, Join("NodeType", NodeType_BusinessProcess, "NodeKey", "",
                    "OId", pszOrgId, "UoId", pszUoId, "PId", pszPrfId, "PngId", szPngId, "VersionId", szVersionId,
                    "PngDesc", szPngDesc, "ConnectorType", ""));
                AddMenuItems(oNode.ChildNodes, oBP.SelectNodes("MenuItems/MenuItem"), szPngId, szVersionId, szPngDesc, pszOrgId, pszUoId, pszPrfId);
                poTree.Nodes.Add(oNode);
            }
        }

        private static void AddMenuItems(TreeNodeCollection poNodes, XmlNodeList poItems, string pszPngId, string pszVersionId,
            string pszPngDesc, string pszOrgId, string pszUoId, string pszPrfId)
        {
            foreach (XmlNode oItem in poItems)
            {
                string szOrgId = Text(oItem, "Properties/OrgId", pszOrgId);
                string szUoId = Text(oItem, "Properties/UoId", pszUoId);
                string szPrfId = Text(oItem, "Properties/PrfId", pszPrfId);
                string szDesc = Text(oItem, "Description", string.Empty);
                XmlNode oFnc = oItem.SelectSingleNode("BusinessProcessProperties/Functions/Function[Properties/Default='1' or Properties/Default='true']")
                    ?? oItem.SelectSingleNode("BusinessProcessProperties/Functions/Function");
                TreeNode oNode = new TreeNode(szDesc, c_SEPARATOR + Join("NodeType", Text(oItem, "Type", string.Empty).ToUpper(),
                    "NodeKey", Text(oItem, "Key", string.Empty), "OId", szOrgId, "UoId", szUoId, "PId", szPrfId,
                    "PngId", pszPngId, "VersionId", pszVersionId, "SubProId", Text(oItem, "BusinessProcessProperties/SubProId", "0"),
                    "ActId", Text(oItem, "BusinessProcessProperties/ActId", "0"), "ActDesc", szDesc, "PngDesc", pszPngDesc,
                    "ConnectorType", oFnc == null ? string.Empty : Text(oFnc, "Properties/TypeId", string.Empty)));
                AddMenuItems(oNode.ChildNodes, oItem.SelectNodes("MenuItems/MenuItem"), pszPngId, pszVersionId, pszPngDesc, szOrgId, szUoId, szPrfId);
                poNodes.Add(oNode);
            }
        }

        /// <summary>
        /// Fills the tree from the catalog tree XML (Catalogs/Catalog with CatId, Description and
        /// nested MenuItems/MenuItem with Key and Description).
        /// </summary>
        public static void FillSSRTree(TreeView poTree, string pszXml)
        {
            poTree.Nodes.Clear();
            XmlDocument oDom = new XmlDocument();
            oDom.LoadXml(pszXml);
            foreach (XmlNode oCat in oDom.SelectNodes("Catalogs/Catalog"))
            {
                string szCatId = Text(oCat, "CatId", string.Empty);
                string szCatDesc = Text(oCat, "Description", string.Empty);
                TreeNode oNode = new TreeNode(szCatDesc, Join("CatId", szCatId, "CatDescription", szCatDesc, "NodeKey", "",
                    "OId", Text(oCat, "Properties/OrgId", ""), "UoId", Text(oCat, "Properties/UoId", ""), "PId", Text(oCat, "Properties/PrfId", "")));
                AddCatalogItems(oNode.ChildNodes, oCat.SelectNodes("MenuItems/MenuItem"), oNode.Value);
                poTree.Nodes.Add(oNode);
            }
        }

        private static void AddCatalogItems(TreeNodeCollection poNodes, XmlNodeList poItems, string pszCatValue)
        {
            foreach (XmlNode oItem in poItems)
            {
                TreeNode oNode = new TreeNode(Text(oItem, "Description", string.Empty), Join("CatId", GetParam("CatId", pszCatValue),
                    "CatDescription", GetParam("CatDescription", pszCatValue), "NodeKey", Text(oItem, "Key", string.Empty),
                    "OId", GetParam("OId", pszCatValue), "UoId", GetParam("UoId", pszCatValue), "PId", GetParam("PId", pszCatValue)));
                AddCatalogItems(oNode.ChildNodes, oItem.SelectNodes("MenuItems/MenuItem"), pszCatValue);
                poNodes.Add(oNode);
            }
        }

        /// <summary>
        /// Selects the node the user chose last (Session["NodeValuePath"]) and expands its
        /// parents, after the tree was rebuilt.
        /// </summary>
        public static void UpdateTreeView(TreeNodeCollection poNodes)
        {
            object oPath = HttpContext.Current.Session["NodeValuePath"];
            if (oPath == null)
            {
                return;
            }
            foreach (TreeNode oNode in poNodes)
            {
                if (oNode.ValuePath == oPath.ToString())
                {
                    oNode.Selected = true;
                    for (TreeNode oParent = oNode.Parent; oParent != null; oParent = oParent.Parent)
                    {
                        oParent.Expand();
                    }
                    return;
                }
                UpdateTreeView(oNode.ChildNodes);
            }
        }

        /// <summary>Adds the value path of every expanded node to the list.</summary>
        public static void SaveTreeViewState(TreeNodeCollection poNodes, List<string> plstState)
        {
            foreach (TreeNode oNode in poNodes)
            {
                if (oNode.Expanded == true)
                {
                    plstState.Add(oNode.ValuePath);
                }
                SaveTreeViewState(oNode.ChildNodes, plstState);
            }
        }

        /// <summary>Expands the nodes whose value paths the list holds.</summary>
        public static void RestoreTreeViewState(TreeNodeCollection poNodes, List<string> plstState)
        {
            foreach (TreeNode oNode in poNodes)
            {
                if (plstState.Contains(oNode.ValuePath))
                {
                    oNode.Expand();
                }
                RestoreTreeViewState(oNode.ChildNodes, plstState);
            }
        }

        private static string Text(XmlNode poNode, string pszXPath, string pszDefault)
        {
            XmlNode oNode = poNode.SelectSingleNode(pszXPath);
            return oNode != null ? oNode.InnerText.Trim() : pszDefault;
        }

        private static string Join(params string[] pszPairs)
        {
            string[] szPairs = new string[pszPairs.Length / 2];
            for (int i = 0; i < szPairs.Length; i++)
            {
                szPairs[i] = pszPairs[2 * i] + "=" + pszPairs[2 * i + 1];
            }
            return string.Join(c_SEPARATOR, szPairs);
        }
    }
}
