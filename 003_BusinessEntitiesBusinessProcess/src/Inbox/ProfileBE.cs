/*
 * A profile id with its tree of menu items, each of which can hold nested menu items.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    using BusinessEntities.BusinessProcess.TreeView;
    using System.Collections.Generic;

    public class ProfileBE
    {
        public string PrfId
        {
            get; set;
        }

        public List<MenuItemBE> MenuItems
        {
            get; set;
        }
    }
}
