/*
 * Static methods that get, set and region-wide remove entries in one static MemoryCacheHelper
 * instance that all callers share.
 */
using Jalrevik.DG.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;

namespace Jalrevik.DG.Controllers
{
    public static class MemoryCacher
    {
        private static ObjectCache _memoryCache = new MemoryCacheHelper();

        public static object GetValue(string key, string pszRegionName)
        {
            return _memoryCache.Get(key, pszRegionName);
        }

        public static void SetValue(string key, object value, DateTimeOffset absExpiration, string pszRegionName)
        {
            _memoryCache.Set(key, value, absExpiration, pszRegionName);
        }

        public static void Remove(string pszRegionName)
        {

            // Each entry's region is read back from its stored key, and every entry whose region
            // equals the given name is removed.
            foreach (string key in _memoryCache.Where(x => MemoryCacheHelper.GetRegionName(x.Key) == pszRegionName).Select(x => x.Key))
            {
                _memoryCache.Remove(key);
            }
        }
    }
}
