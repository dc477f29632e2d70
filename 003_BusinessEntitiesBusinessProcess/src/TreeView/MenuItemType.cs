/*
 * Kinds of menu tree node, stored with explicit integer values 0 to 3.
 */
namespace BusinessEntities.BusinessProcess.TreeView
{
    /// <summary>
    /// MenuItemType enumeration 
    /// </summary>
    public enum MenuItemType
    {
        Initial_Activity = 0,
        Activity = 1,
        MenuItem = 2,
        AppNet = 3,
    }
}
