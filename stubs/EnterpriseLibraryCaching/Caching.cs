// Stand-in for Enterprise Library Caching (Microsoft.Practices.EnterpriseLibrary.Caching), which no
// registry serves: only the types that 054's IEntityCacheItem declares.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    /// <summary> How readily a cached item is dropped when the cache is scavenged. </summary>
    public enum CacheItemPriority
    {
        None = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        NotRemovable = 4
    }

    /// <summary> Decides when a cached item has expired. </summary>
    public interface ICacheItemExpiration
    {
    }

    /// <summary> Called when an item leaves the cache. </summary>
    public interface ICacheItemRefreshAction
    {
    }
}
