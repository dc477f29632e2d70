/*
 * Holds one job catalog entry with an id, a description and the JobId of its parent.
 */
namespace BusinessEntities.Analyze.TreeView
{
    public class JobCatalog
    {
        #region properties
        public int JobCatalogId { get; set; }
        public string Description { get; set; }
        #endregion
        #region parent properties
        public int JobId { get; set; }
        #endregion

    }
}
