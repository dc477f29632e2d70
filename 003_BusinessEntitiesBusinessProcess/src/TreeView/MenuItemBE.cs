/*
 * One node of a menu tree: id, key, description, the OrgId, UOId and PrfId strings, a
 * MenuItemType, optional process settings and child nodes.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    using System.Collections.Generic;

    public class MenuItemBE
    {
        public int MenuItemId
        {
            get; set;
        }
        public string Key
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public string OrgId
        {
            get; set;
        }
        public string UOId
        {
            get; set;
        }
        public string PrfId
        {
            get; set;
        }
        public MenuItemType Type
        {
            get; set;
        }

        public BPPropertiesBE BusinessProcessProperties
        {
            get; set;
        }
        /// <summary>
        /// Children use this same type, so the tree can nest to any depth; a walk needs a null
        /// check because the list starts null.
        /// </summary>
        public List<MenuItemBE> MenuItems
        {
            get; set;
        }
    }
}
