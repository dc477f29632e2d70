/*
 * Holds one catalog: a numeric id, a description and the top-level menu items under it.
 */
using System.Collections.Generic;

namespace BusinessEntities.Analyze.TreeView
{
    public class Catalog
    {
        #region properties
        public int CatId { get; set; }
        public string Description{ get; set; }
        public List<MenuItem> MenuItems { get; set; }
        #endregion
    }
}
