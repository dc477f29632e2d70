namespace Jalrevik.Forms.Utils.Encrypter.Wizard.Properties
{
    /// <summary>
    /// The wizard's settings (app.config applicationSettings): CnnStringKey, the name of the
    /// connection string it looks for and writes in the chosen configuration file.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("DefaultConnectionString")]
        public string CnnStringKey
        {
            get { return (string)this["CnnStringKey"]; }
        }
    }
}
