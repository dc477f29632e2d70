/*
 * Base page for ChangePwd and loginerror. It picks the request culture from the browser's first
 * Accept-Language entry before ASP.NET runs its own culture setup. Only a few English and Spanish
 * tags are recognised.
 */
using System;
using System.Web;
using System.Web.UI;

namespace JALREVIK.BPMSuite.Login.FrontEnd
{
    public class PageBase : Page
    {
        #region OVERRIDED METHODS
        protected override void InitializeCulture()
        {
            try
            {
                string[] szLanguages;
                string szLang = Request.ServerVariables["HTTP_ACCEPT_LANGUAGE"];

                if (!String.IsNullOrEmpty(szLang))
                {
                    szLang = szLang.ToLower();
                }

                // A missing or blank header falls back to "en-us".
                if (szLang == null) szLang = "en-us";

                if (szLang.Trim().Length == 0)
                    szLang = "en-us";

                // Only the first entry is used: "es-ar,es;q=0.9" gives "es-ar", but
                // "en-us;q=0.8,..." keeps its q suffix and matches no case.
                szLanguages = szLang.Split(',');

                if (szLanguages.Length > 0)
                {
                    //If it exists, get the first accepted language  
                    szLang = szLanguages[0];
                }

                // An unlisted tag such as "fr" leaves the culture unchanged.
                switch (szLang)
                {
                    //English
                    case "en":
                    case "en-en":
                    case "en-us":
                        Culture = "en-us";
                        UICulture = "en-us";
                        break;
                    //Spanish
                    case "es":
                    case "es-es":
                    case "es-ar":
                        Culture = "";
                        UICulture = "";
                        break;
                }
            }
            catch
            {
            }

            // The base call runs even when the block above threw and the exception was swallowed.
            base.InitializeCulture();
        }
        #endregion
    }
}
