/*
 * Caches profile lookups in a process-wide MemoryCache for 40 seconds. The key is built from the
 * trimmed string ids plus the numeric ids. GetItem hands AddOrGetExisting a factory, and the
 * profile factory is called only when no live entry exists.
 */
namespace BusinessLogic.BusinessProcess
{
    using System;
    using System.Runtime.Caching;

    public static class ProfileCache
    {
        private const int _expiration_seconds = 40;

        private static MemoryCache _cache = new MemoryCache("ProfileCache");

        /// <summary>
        /// The Lazy wrapper makes concurrent callers for one key share whichever Lazy won the
        /// insert, so the lookup runs once. A failed load is removed from the cache so the next
        /// call retries instead of getting the same cached exception.
        /// </summary>
        private static T AddOrGetExisting<T>(string key, Func<T> valueFactory)
        {
            Lazy<T> newValue = new Lazy<T>(valueFactory);
            var oldValue = _cache.AddOrGetExisting(
                key,
                newValue,
                new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(_expiration_seconds)
                }) as Lazy<T>;
            try
            {
                return (oldValue ?? newValue).Value;
            }
            catch
            {
                _cache.Remove(key);
                throw;
            }
        }

        public static object GetItem(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersionId)
        {
            // The ids are trimmed for the key but passed untrimmed to InitItem, so " A" and "A"
            // share one entry; a null string id throws here.
            return ProfileCache.AddOrGetExisting($"{pOrgId.Trim()}_{pUoId.Trim()}_{pPrfId.Trim()}_{pPngId}_{pVersionId}", () => InitItem(pOrgId, pUoId, pPrfId, pPngId, pVersionId));
        }

        private static object InitItem(string pOrgId, string pUoId, string pPrfId, int pPngId, int pVersionId)
        {
            BusinessEntities.BusinessProcess.Inbox.ProfileBE pProfiles = new BusinessEntities.BusinessProcess.Inbox.ProfileBE();
            return Factories.ProfileFactory.Create().ProfileGetOne(pOrgId, pUoId, pPrfId, pPngId, pVersionId);

        }
    }
}
