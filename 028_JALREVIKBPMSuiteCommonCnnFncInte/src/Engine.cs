using System;
using System.Runtime.Caching;

using JALREVIK.BPMSuite.Common.DAC;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;

namespace JALREVIK.BPMSuite.Common.CnnFncInterface
{
    public class Engine
    {
        private static readonly object _sync = new object();

        public static BprFunction GetOneFromCache (Int32 pFncId, String pCnnString)
        {
            // The key is built from the function id alone.
            String cacheKey = String.Format("CnnFncInterface_Engine_GetOne_{0}", pFncId);
            Int32 expirationInMinutes = 10;

            Object cacheVal;
            ObjectCache cnnCache = MemoryCache.Default;

            if (cnnCache == null)
                return BprFunctions.GetOne(pFncId, pCnnString);

            lock (_sync)
            {
                cacheVal = cnnCache[cacheKey];
            }            

            if (cacheVal == null)
            {
                CacheItemPolicy policy = new CacheItemPolicy();
                // The entry expires ten minutes after it is stored, however often it is read in
                // between.
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(expirationInMinutes);
                    
                // The database call runs outside the lock, so concurrent misses for the same id
                // may each query, and the last Set wins.
                cacheVal = BprFunctions.GetOne(pFncId, pCnnString);

                lock (_sync) { cnnCache.Set(cacheKey, cacheVal, policy); };
            }


            return (BprFunction)cacheVal;
        }

    }
}
