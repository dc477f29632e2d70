/*
 * Root of the tree: a list of catalogs, each holding menu items.
 */
using System.Collections.Generic;

namespace BusinessEntities.Analyze.TreeView
{
    public class TreeViewBE
    {
        #region properties
        public List<Catalog> Catalogs { get; set; }
        #endregion
    }

}
