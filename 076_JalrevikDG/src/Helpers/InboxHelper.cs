using System;

namespace Jalrevik.DG.Helpers
{
    public static class InboxHelper
    {
        /// <summary>The view model's kind of a tree menu node of the service (same names).</summary>
        public static Models.MenuItemType GetMenuItemType(BPService.MenuItemType pType)
        {
            return (Models.MenuItemType)Enum.Parse(typeof(Models.MenuItemType), pType.ToString());
        }
    }
}
