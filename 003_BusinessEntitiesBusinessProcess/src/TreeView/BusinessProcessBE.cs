/*
 * A process in the tree view: PngId, VersionId and description, with the top level of its menu
 * item tree, whose items can nest further.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    using System.Collections.Generic;

    public class BusinessProcessBE
    {
        public int PngId
        {
            get; set;
        }
        public int VersionId
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }

        public List<MenuItemBE> MenuItems
        {
            get; set;
        }
    }
}
