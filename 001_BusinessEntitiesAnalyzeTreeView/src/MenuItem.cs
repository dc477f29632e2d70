/*
 * Describes one tree node: MenuItems nests child nodes of the same type to any depth, and
 * JobsCatalog attaches job catalog entries.
 */
using System.Collections.Generic;

namespace BusinessEntities.Analyze.TreeView
{
    public class MenuItem
    {
        #region properties
        public string Key { get; set; }
        public string Description { get; set; }
        public string OrgId { get; set; }
        public string UoId { get; set; }
        public string PrfId { get; set; }
        public MenuTypes MenuType { get; set; }
        public List<MenuItem> MenuItems { get; set; }
        public List<JobCatalog> JobsCatalog { get; set; }
        #endregion

    }
    /// <summary>
    /// MenuType takes one of these two values to mark the kind of node.
    /// </summary>
    public enum MenuTypes
    {
        MenuJob,
        MenuItem
    };

}
