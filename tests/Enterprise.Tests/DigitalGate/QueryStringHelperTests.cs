/*
 * Checks the helper that reads and edits the XMLQueryString parameter block. Each case builds a
 * helper over a NameValueCollection holding a block and at most one plain parameter. Construction
 * and the encrypting call run inside InRequest, which puts a throwaway HttpContext in place only
 * for that call. The theories fix how pairs are appended, replaced, removed and looked up, and the
 * last fact passes an encrypted block from one helper to another.
 */
using System.Collections.Specialized;
using System.IO;
using System.Web;
using JALREVIK.BPMSuite.Utils.DigitalGate;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// 071: the parameter block ("XMLQueryString") that the login builds and DigitalGate reads.
    /// Plain (not "#CRY#") blocks, so no encoder is involved.
    /// </summary>
    public class QueryStringHelperTests
    {
        private static QueryStringHelper Helper(string pszBlock, string pszPlainName = null, string pszPlainValue = null)
        {
            NameValueCollection oQuery = new NameValueCollection();
            if (pszBlock != null)
            {
                oQuery["XMLQueryString"] = pszBlock;
            }
            if (pszPlainName != null)
            {
                oQuery[pszPlainName] = pszPlainValue;
            }
            // Built inside InRequest because the constructor needs a current HttpContext; the
            // fixed "guid" is the same one the encrypted round trip later puts under GUID.
            return InRequest(() => new QueryStringHelper(oQuery, "guid"));
        }

        /// <summary>
        /// Runs inside a page request, as the helper's session manager and URL encoding need; the
        /// request is gone after, so nothing else on this thread reads settings through it.
        /// </summary>
        internal static T InRequest<T>(System.Func<T> pfAction)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
            try
            {
                return pfAction();
            }
            finally
            {
                // Cleared in finally, so an action that throws still leaves no context behind for
                // later tests on this thread.
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// A replaced name moves to the end: in the last case Lng=English is dropped and
        /// Lng=Spanish follows PId. A block without '?' comes back with one, and a null block
        /// starts a fresh "?UId=jdoe".
        /// </summary>
        [Theory]
        [InlineData(null, "UId", "jdoe", "?UId=jdoe")]
        [InlineData("UId=jdoe", "PId", "ADMIN", "?UId=jdoe&PId=ADMIN")]
        [InlineData("?UId=jdoe&Lng=English", "PId", "ADMIN", "?UId=jdoe&Lng=English&PId=ADMIN")]
        [InlineData("?UId=jdoe&Lng=English&PId=ADMIN", "Lng", "Spanish", "?UId=jdoe&PId=ADMIN&Lng=Spanish")]
        public void AddParamAppendsOnePairAndReplacesAnEarlierOne(string pszBlock, string pszName, string pszValue, string pszExpected)
        {
            QueryStringHelper oHelper = Helper(pszBlock);

            Assert.Equal(pszExpected, oHelper.AddParam(pszName, pszValue));
            Assert.Equal(pszValue, oHelper.GetParam(pszName));
        }

        /// <summary>
        /// The expected result has no leading '?' and an '&amp;' after each kept pair, so
        /// "&amp;OId=ORG&amp;" without PId gives "OId=ORG&amp;", and an empty block gives "".
        /// </summary>
        [Theory]
        [InlineData("OId=ORG&UoId=UO&PId=ADMIN", "UoId", "OId=ORG&PId=ADMIN&")]
        [InlineData("&OId=ORG&", "PId", "OId=ORG&")]
        [InlineData("", "PId", "")]
        public void DeleteParamRebuildsTheOtherPairs(string pszBlock, string pszName, string pszExpected)
        {
            Assert.Equal(pszExpected, Helper(pszBlock).DeleteParam(pszName));
        }

        /// <summary>
        /// An empty value in the block counts as absent and falls back to the plain query string; a
        /// repeated name yields its last value, and "?Key=a=b" yields only "a".
        /// </summary>
        [Theory]
        [InlineData("?OId=ORG&PId=ADMIN", "PId", "PId", "PLAIN", "ADMIN")]
        [InlineData("?OId=ORG", "PId", "PId", "PLAIN", "PLAIN")]
        [InlineData("?PId=&OId=ORG", "PId", "PId", "PLAIN", "PLAIN")]
        [InlineData("?PId=A&PId=B", "PId", null, null, "B")]
        [InlineData("?Key=a=b", "Key", null, null, "a")]
        [InlineData("?OId=ORG", "PId", null, null, null)]
        public void GetParamReadsTheBlockFirstThenThePlainQueryString(string pszBlock, string pszName, string pszPlainName, string pszPlainValue, string pszExpected)
        {
            Assert.Equal(pszExpected, Helper(pszBlock, pszPlainName, pszPlainValue).GetParam(pszName));
        }

        /// <summary>
        /// "x" in the block is not a number, so the plain "7" is used; when neither parses, as with
        /// "x" and "y", the result is 0.
        /// </summary>
        [Theory]
        [InlineData("?PngId=42", null, 42)]
        [InlineData("?PngId=x", "7", 7)]
        [InlineData("?OId=ORG", "7", 7)]
        [InlineData("?PngId=x", "y", 0)]
        public void GetParamNumFallsBackToThePlainValueThenZero(string pszBlock, string pszPlainValue, int piExpected)
        {
            Assert.Equal(piExpected, Helper(pszBlock, pszPlainValue == null ? null : "PngId", pszPlainValue).GetParamNum("PngId"));
        }

        [Fact]
        public void TheEncryptedBlockTheLoginBuildsIsReadBackWithItsGuid()
        {
            QueryStringHelper oLogin = Helper(null);
            oLogin.AddParam("UId", "jdoe");
            oLogin.AddParam("PId", "ADMIN");
            // The encrypted string's first character is dropped before it is parsed as a URL
            // query, and its block must start with the #CRY# marker.
            NameValueCollection oUrl = HttpUtility.ParseQueryString(InRequest(oLogin.GetEncryptedQueryString).Substring(1));
            Assert.StartsWith("#CRY#", oUrl["XMLQueryString"]);

            // The reading helper gets the guid the login helper was built with, under GUID.
            oUrl["GUID"] = "guid";
            QueryStringHelper oDigitalGate = InRequest(() => new QueryStringHelper(oUrl));

            Assert.Equal("jdoe", oDigitalGate.GetParam("UId"));
            Assert.Equal("ADMIN", oDigitalGate.GetParam("PId"));
        }
    }
}
