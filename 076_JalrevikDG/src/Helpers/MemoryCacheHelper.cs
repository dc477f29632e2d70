using System;
using System.Runtime.Caching;

namespace Jalrevik.DG.Helpers
{
    /// <summary>
    /// Memory cache with regions (MemoryCache has none): an entry of a region is kept under
    /// "region|key", so enumerating gives those keys and GetRegionName tells their region.
    /// </summary>
    public class MemoryCacheHelper : MemoryCache
    {
        private const char SEPARATOR = '|';

        public MemoryCacheHelper() : base("Jalrevik.DG")
        {
        }

        public static string GetRegionName(string pszKey)
        {
            int index = pszKey.IndexOf(SEPARATOR);
            return index < 0 ? null : pszKey.Substring(0, index);
        }

        private static string GetKey(string pszKey, string pszRegionName)
        {
            return pszRegionName == null ? pszKey : pszRegionName + SEPARATOR + pszKey;
        }

        public override object Get(string key, string regionName = null)
        {
            return base.Get(GetKey(key, regionName));
        }

        public override void Set(string key, object value, DateTimeOffset absoluteExpiration, string regionName = null)
        {
            // MemoryCache refuses null values: a null is not kept (a later read misses, as for an absent entry).
            if (value == null)
                base.Remove(GetKey(key, regionName));
            else
                base.Set(GetKey(key, regionName), value, absoluteExpiration);
        }

        public override object Remove(string key, string regionName = null)
        {
            return base.Remove(GetKey(key, regionName));
        }
    }
}
