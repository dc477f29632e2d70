using System.Globalization;
using System.Resources;

namespace Jalrevik.DG.App_GlobalResources
{
    /// <summary>The site's global texts (General.resx, General.es.resx), for code and data annotations.</summary>
    public class General
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("Jalrevik.DG.App_GlobalResources.General", typeof(General).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string DaysMin => ResourceManager.GetString("DaysMin", Culture);

        public static string DayMin => ResourceManager.GetString("DayMin", Culture);

        public static string InternalError => ResourceManager.GetString("InternalError", Culture);

        public static string FileNotFound => ResourceManager.GetString("FileNotFound", Culture);

        public static string CurrentPassword => ResourceManager.GetString("CurrentPassword", Culture);

        public static string PasswordLength => ResourceManager.GetString("PasswordLength", Culture);

        public static string NewPassword => ResourceManager.GetString("NewPassword", Culture);

        public static string ConfirmNewPassword => ResourceManager.GetString("ConfirmNewPassword", Culture);

        public static string PasswordDoNotMatch => ResourceManager.GetString("PasswordDoNotMatch", Culture);

        public static string msgDownloadExternalFile => ResourceManager.GetString("msgDownloadExternalFile", Culture);

        public static string ValorActual => ResourceManager.GetString("ValorActual", Culture);
    }
}
