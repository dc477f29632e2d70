/*
 * Converts a tree-view XML string into a TreeViewBE. Business processes come from the root's
 * BusinessProcess children. Delegates come from the MenuItem elements under the root's first
 * MenuItem/MenuItems, and each delegate carries its own business processes. Each business process
 * holds a flat list of menu items: a Profile_Node item is not kept itself, and its direct children
 * are lifted into the process's list. From there, menu items recurse through their own MenuItems
 * elements. Leaf values are read with explicit XElement casts. A missing string leaf becomes null,
 * but a missing int or bool leaf, or a missing intermediate element, throws.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using BusinessEntities.BusinessProcess.TreeView;

namespace BusinessLogic.BusinessProcess.XmlTranslators
{
    public static class XmlTreeViewTranslator
    {
        public static TreeViewBE TranslateXml(string pszTreeViewXml)
        {
            // Parse throws an XmlException on malformed input. The root element must be named
            // BusinessProcesses, or the Element call below returns null and the loop throws.
            XDocument poTreeViewXml = XDocument.Parse(pszTreeViewXml);
            TreeViewBE poTreeView = new TreeViewBE();

            poTreeView.BusinessProcesses = new List<BusinessProcessBE>();
            foreach (XElement poBPNode in poTreeViewXml.Element("BusinessProcesses").Elements("BusinessProcess"))
            {
                BusinessProcessBE poBusinessProcess = TranslateXml(poBPNode);
                poTreeView.BusinessProcesses.Add(poBusinessProcess);
            }

            poTreeView.Delegates = new List<DelegateBE>();
            // Element returns only the first matching child, so only the first MenuItem under the
            // root is read for delegates. If that MenuItem or its MenuItems child is absent, a
            // NullReferenceException is thrown, even when the business-process loop above
            // succeeded.
            foreach (XElement poDelegateNode in poTreeViewXml.Element("BusinessProcesses").Element("MenuItem").Element("MenuItems").Elements("MenuItem"))
            {
                DelegateBE poDelegate = TranslateDelegateXml(poDelegateNode);
                poTreeView.Delegates.Add(poDelegate);
            }

            return poTreeView;
        }

        private static DelegateBE TranslateDelegateXml(XElement oDelegateNode)
        {
            DelegateBE poDelegate = new DelegateBE();

            // UsrProperties must exist because it is dereferenced on every line. The individual
            // string leaves may be missing and then come back null.
            poDelegate.Description = (string) oDelegateNode.Element("Description");
            poDelegate.UsrId = (string) oDelegateNode.Element("UsrProperties").Element("UsrId");
            poDelegate.FirstName = (string) oDelegateNode.Element("UsrProperties").Element("FirstName");
            poDelegate.LastName = (string) oDelegateNode.Element("UsrProperties").Element("LastName");
            poDelegate.Gender = (string) oDelegateNode.Element("UsrProperties").Element("Gender");
            poDelegate.Email = (string) oDelegateNode.Element("UsrProperties").Element("EMail");

            poDelegate.BusinessProcesses = new List<BusinessProcessBE>();
            foreach (XElement poBPNode in oDelegateNode.Element("BusinessProcesses").Elements("BusinessProcess"))
            {
                BusinessProcessBE poBusinessProcess = TranslateXml(poBPNode);
                poDelegate.BusinessProcesses.Add(poBusinessProcess);
            }

            return poDelegate;
        }

        /// <summary>
        /// This private overload takes one BusinessProcess element; the public overload takes the
        /// whole XML string.
        /// </summary>
        private static BusinessProcessBE TranslateXml(XElement oProceso)
        {
            BusinessProcessBE poBusinessProcess = new BusinessProcessBE();
            // PngId and VersionId must be present and numeric, or the int cast throws.
            poBusinessProcess.PngId = (int) oProceso.Element("Properties").Element("PngId");
            poBusinessProcess.VersionId = (int) oProceso.Element("Properties").Element("VersionId");
            poBusinessProcess.Description = (string) oProceso.Element("Properties").Element("Description");

            poBusinessProcess.MenuItems = new List<MenuItemBE>();
            foreach (XElement oMENode in oProceso.Element("MenuItems").Elements("MenuItem"))
            {
                // A menu item without a Type element casts to null, and Equals then throws. For a
                // process whose items are Activity A and Profile_Node P with children B and C, the
                // resulting list is [A, B, C]. P's own description and properties are dropped.
                if (!((string) oMENode.Element("Type")).Equals("Profile_Node"))
                {
                    MenuItemBE poMenuItem = TranslateMenuItemXml(oMENode);
                    poBusinessProcess.MenuItems.Add(poMenuItem);
                }
                else
                {
                    foreach (XElement oMECNode in oMENode.Element("MenuItems").Elements("MenuItem"))
                    {
                        MenuItemBE poMenuItemChild = TranslateMenuItemXml(oMECNode);
                        poBusinessProcess.MenuItems.Add(poMenuItemChild);
                    }
                }
            }

            return poBusinessProcess;
        }

        public static MenuItemBE TranslateMenuItemXml(XElement oMenuItemNode)
        {
            MenuItemBE poMenuItem = new MenuItemBE();
            // MenuItemId must be present and numeric. Key may be missing and then stays null.
            poMenuItem.MenuItemId = (int) oMenuItemNode.Element("MenuItemId");
            poMenuItem.Key = (string) oMenuItemNode.Element("Key");
            string pszMenuItemType = (string) oMenuItemNode.Element("Type");

            // A type outside the four handled cases leaves Type at MenuItemBE's default value with
            // no error. This includes a Profile_Node nested below the top level of a process.
            switch (pszMenuItemType)
            {
                case "Initial_Activity":
                    poMenuItem.Type = MenuItemType.Initial_Activity;
                    break;
                case "Activity":
                    poMenuItem.Type = MenuItemType.Activity;
                    break;
                case "MenuItem":
                    poMenuItem.Type = MenuItemType.MenuItem;
                    break;
                case "AppNet":
                    poMenuItem.Type = MenuItemType.AppNet;
                    break;
            }

            // Every menu item needs a BusinessProcessProperties element, since the helper
            // dereferences it without checking for null.
            poMenuItem.BusinessProcessProperties =
                TranslateBPPropertiesXml(oMenuItemNode.Element("BusinessProcessProperties"));
            poMenuItem.Description = (string) oMenuItemNode.Element("Description");

            // Properties is the only optional container here. Without it, OrgId, UOId and PrfId
            // keep their defaults.
            if (oMenuItemNode.Element("Properties") != null)
            {
                poMenuItem.OrgId = (string) oMenuItemNode.Element("Properties").Element("OrgId");
                poMenuItem.UOId = (string) oMenuItemNode.Element("Properties").Element("UoId");
                poMenuItem.PrfId = (string) oMenuItemNode.Element("Properties").Element("PrfId");
            }

            poMenuItem.MenuItems = new List<MenuItemBE>();
            // A MenuItems child is required even on leaf items. It may be empty, which ends the
            // recursion.
            foreach (XElement oMenuItemChildNode in oMenuItemNode.Element("MenuItems").Elements("MenuItem"))
            {
                MenuItemBE poMenuItemChild = TranslateMenuItemXml(oMenuItemChildNode);
                poMenuItem.MenuItems.Add(poMenuItemChild);
            }

            return poMenuItem;
        }

        private static BPPropertiesBE TranslateBPPropertiesXml(XElement oBPPropertiesNode)
        {
            BPPropertiesBE poBPProperties = new BPPropertiesBE();
            // ActId and SubProId are mandatory integers. The Filters and Functions containers are
            // mandatory too, though they may have no children.
            poBPProperties.ActId = (int) oBPPropertiesNode.Element("ActId");
            poBPProperties.SubProId = (int) oBPPropertiesNode.Element("SubProId");

            poBPProperties.Filters = new List<FilterBE>();
            foreach (XElement oFilterNode in oBPPropertiesNode.Element("Filters").Elements("Filter"))
            {
                FilterBE poFilter = TranslateFilterXml(oFilterNode);
                poBPProperties.Filters.Add(poFilter);
            }

            poBPProperties.Functions = new List<FunctionBE>();
            foreach (XElement oFilterNode in oBPPropertiesNode.Element("Functions").Elements("Function"))
            {
                FunctionBE poFunction = TranslateFunctionXml(oFilterNode);
                poBPProperties.Functions.Add(poFunction);
            }

            return poBPProperties;
        }

        private static FunctionBE TranslateFunctionXml(XElement oFunctionNode)
        {
            var poFunction = new FunctionBE();
            // Id and Default are required, while the string fields may be absent and then become
            // null.
            poFunction.Id = (int) oFunctionNode.Element("Properties").Element("Id");
            poFunction.Description = (string) oFunctionNode.Element("Properties").Element("Description");
            poFunction.TypeId = (string) oFunctionNode.Element("Properties").Element("TypeId");
            poFunction.Remarks = (string) oFunctionNode.Element("Properties").Element("Remarks");
            poFunction.Version = (string) oFunctionNode.Element("Properties").Element("Version");
            poFunction.Category = (string) oFunctionNode.Element("Properties").Element("Category");
            // Default must hold a value the XElement bool conversion accepts, such as true, false,
            // 1 or 0. Otherwise it throws.
            poFunction.Default = (bool) oFunctionNode.Element("Properties").Element("Default");
            poFunction.VerticalType = (string) oFunctionNode.Element("Properties").Element("TipoVertical");
            // Two tag spellings are supported. If TipoVertical is missing or empty, TypeVertical
            // is read instead. For example, an empty TipoVertical with TypeVertical set to X
            // yields X, and if both are missing the result is null.
            if (string.IsNullOrEmpty(poFunction.VerticalType))
            {
                poFunction.VerticalType = (string) oFunctionNode.Element("Properties").Element("TypeVertical");
            }

            return poFunction;
        }

        private static FilterBE TranslateFilterXml(XElement oFilterNode)
        {
            // FilterId must be numeric. EvalType is stored as the string form of whatever
            // InboxBL.GetOperatorType returns for the raw EvalType text, not the raw text itself.
            return new FilterBE
            {
                FilterId = (int) oFilterNode.Element("FilterId"),
                AttributeId = (string) oFilterNode.Element("AtrId"),
                AttributeValue = (string) oFilterNode.Element("AtrValue"),
                EvalType = InboxBL.GetOperatorType((string) oFilterNode.Element("EvalType")).ToString()
            };
        }
    }
}
