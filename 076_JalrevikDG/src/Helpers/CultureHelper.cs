using System.Globalization;
using System.Threading;

namespace Jalrevik.DG.Helpers
{
    /// <summary>
    /// Between browser cultures and the suite's language ids ("Spanish", "English"), as the
    /// services read them (only "Spanish" is es-ES, any other language is en-US).
    /// </summary>
    public static class CultureHelper
    {
        /// <summary>Suite language of a browser language (Accept-Language entry); null stays null.</summary>
        public static string GetJalrevikCulture(string pszBrowserLanguage)
        {
            if (string.IsNullOrWhiteSpace(pszBrowserLanguage))
                return null;
            return pszBrowserLanguage.Trim().ToLowerInvariant().StartsWith("es") ? "Spanish" : "English";
        }

        /// <summary>Sets the request thread's culture to the one of the suite language.</summary>
        public static void SetCulture(string pszLanguageId)
        {
            CultureInfo oCulture = new CultureInfo(pszLanguageId == "Spanish" ? "es-ES" : "en-US");
            Thread.CurrentThread.CurrentCulture = oCulture;
            Thread.CurrentThread.CurrentUICulture = oCulture;
        }
    }
}
