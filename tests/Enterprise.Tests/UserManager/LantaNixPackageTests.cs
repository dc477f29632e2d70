/*
 * Checks that PkgCreateOne returns 0 rather than a transaction when no package comes from the
 * function or the call. Each case first places its function object in the default memory cache
 * under the key the function lookup uses, so the engine finds it there and no database is read.
 */
using System;
using System.Runtime.Caching;
using System.Text;
using JALREVIK.BPMSuite.Common.Common.Entities;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// 046: which package a function creates. The function definitions are put where 028 keeps
    /// them (its ten-minute cache), so no database is read.
    /// </summary>
    public class LantaNixPackageTests
    {
        /// <summary>
        /// Stores a function whose definition is the given text as UTF-16 bytes for five minutes,
        /// under the fixed key prefix followed by its id. A later lookup of that id is then served
        /// from memory.
        /// </summary>
        private static void CacheFunction(int piFncId, string pszDefinition)
        {
            BprFunction oFunction = new BprFunction();
            oFunction.FncId = piFncId;
            oFunction.FncDefinition = Encoding.Unicode.GetBytes(pszDefinition);
            MemoryCache.Default.Set("CnnFncInterface_Engine_GetOne_" + piFncId, oFunction, DateTimeOffset.Now.AddMinutes(5));
        }

        [Theory]
        [InlineData(91001, "<Function><Name>NoPackage</Name></Function>", 7)]
        [InlineData(91002, "", 0)]
        public void NoPackageIsCreatedWithoutOneInTheFunctionOrTheCall(int piFncId, string pszDefinition, long plPkgId)
        {
            CacheFunction(piFncId, pszDefinition);

            long lTrxId = new JALREVIK.BPMSuite.Common.LantaNix.Engine().PkgCreateOne("ORG", "UO", "PRF", "usr",
                1, 1, 0, 1, 0, piFncId, plPkgId, "English", string.Empty);

            // Zero is the answer for both rows of the theory.
            Assert.Equal(0, lTrxId);
        }
    }
}
