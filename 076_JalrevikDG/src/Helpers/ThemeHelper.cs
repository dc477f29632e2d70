/*
 * Supplies branding values from app settings and application state. The two logo methods and the
 * look-and-feel check read the same boolean setting. A missing or blank setting counts as true,
 * and only an explicit false switches to the alternate logos. Product name and URL come from app
 * settings and product version from HttpContext application state, with each missing value
 * returned as an empty string. Any setting text that is not a boolean makes bool.Parse throw
 * FormatException.
 */
using System.Configuration;
using System.Web;

namespace Jalrevik.DG.Helpers
{
    public static class ThemeHelper
    {
        #region Constant
        private const string USELOOKANDFEELPECTRA = "UseLookAndFeelJalrevik";
        #endregion

        #region Public Methods
       
        public static string GetDefaultLogoPath()
        {
            string BackgroundImagePath = "ViñetaJALREVIKColor26x50.png";
            string UseLookAndFeelJalrevikSetting = ConfigurationManager.AppSettings[ThemeHelper.USELOOKANDFEELPECTRA];

            // bool.Parse ignores case and surrounding whitespace: " False " picks the alternate
            // logo, and "no" throws.
            if (!string.IsNullOrWhiteSpace(UseLookAndFeelJalrevikSetting) && !bool.Parse(UseLookAndFeelJalrevikSetting))
            {
                BackgroundImagePath = "logo-producto.png";
            }

            // The result is an app-relative "~/" path, such as
            // "~/AdminLTE/dist/img/logo-producto.png", which must be resolved to a URL before a
            // browser can use it.
            return string.Format("~/AdminLTE/dist/img/{0}", BackgroundImagePath);
        }

        public static string GetDefaultLogoApaisadoPath()
        {
            string BackgroundImagePath = "Logo-Jalrevik-BPM-Savia-Apaisado-360x39.png";
            string UseLookAndFeelJalrevikSetting = ConfigurationManager.AppSettings[ThemeHelper.USELOOKANDFEELPECTRA];

            if (!string.IsNullOrWhiteSpace(UseLookAndFeelJalrevikSetting) && !bool.Parse(UseLookAndFeelJalrevikSetting))
            {
                BackgroundImagePath = "logo-producto-apaisado.png?B";
            }

            return string.Format("~/AdminLTE/dist/img/{0}", BackgroundImagePath);
        }

        public static string GetProductName()
        {
            string ProductName = ConfigurationManager.AppSettings["ProductName"];
            ProductName = ProductName == null ? string.Empty : ProductName;

            return ProductName;
        }

        public static string GetProductUrl()
        {
            string ProductUrl = ConfigurationManager.AppSettings["ProductUrl"];
            ProductUrl = ProductUrl == null ? string.Empty : ProductUrl;

            return ProductUrl;
        }

        
        public static string GetProductVersion()
        {
            // The cast needs the application entry to be a string or absent; any other type throws
            // InvalidCastException, and so does reading it with no current request.
            string ProductVersion = (string)(HttpContext.Current.Application["ProductVersion"]);
            ProductVersion = ProductVersion == null ? string.Empty : ProductVersion;

            return ProductVersion;
        }

        public static bool UseLookAndFeelJalrevik()
        {
            // True is the default when the setting is missing or blank.
            bool UseLookAndFeel = true;

            string UseLookAndFeelJalrevikSetting = ConfigurationManager.AppSettings[ThemeHelper.USELOOKANDFEELPECTRA];
            if (!string.IsNullOrWhiteSpace(UseLookAndFeelJalrevikSetting))
            {
                UseLookAndFeel = bool.Parse(UseLookAndFeelJalrevikSetting);
            }

            return UseLookAndFeel;
        }
        public static bool ConvertTimeToLocal()
        {
            // False is the default, so times stay unconverted unless the setting parses as true.
            bool ConvertTime = false;

            string ConvertTimeToLocalSetting = ConfigurationManager.AppSettings["ConvertTimeToLocal"];
            if (!string.IsNullOrWhiteSpace(ConvertTimeToLocalSetting))
            {
                ConvertTime = bool.Parse(ConvertTimeToLocalSetting);
            }

            return ConvertTime;
        }
        #endregion
    }
}
