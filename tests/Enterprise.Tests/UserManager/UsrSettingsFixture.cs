/*
 * Redirects the suite's service configuration to a temporary directory for one xUnit collection.
 * The constructor writes a service file whose USM service names a settings path, then points the
 * registry ConfigFile value at that file; Dispose puts the earlier value back or removes it. Tests
 * call Write to set the settings content before they build the objects under test.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// Points the suite's service configuration (registry value ConfigFile) at a file of the tests
    /// whose USM service names a UsrSettings.xml the tests write; the previous value comes back after.
    /// </summary>
    public class UsrSettingsFixture : IDisposable
    {
        private const string KEY = @"HKEY_LOCAL_MACHINE\Software\Jalrevik Technology\Suite\Services\Configuration";
        private readonly object m_oOldValue;
        public readonly string SettingsPath;

        public UsrSettingsFixture()
        {
            string szDir = Path.Combine(Path.GetTempPath(), "jalrevik-tests-usm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(szDir);
            SettingsPath = Path.Combine(szDir, "UsrSettings.xml");
            string szSvcConfig = Path.Combine(szDir, "JalrevikSvcConfig.xml");
            // SettingsPath is joined into the XML as raw text, so a temp path holding characters
            // such as & or < would produce malformed XML.
            File.WriteAllText(szSvcConfig,
                "<JalrevikSvcConfig><Services><Service><SvcId>USM</SvcId><Properties><UsrSettingsPath>" +
                SettingsPath + "</UsrSettingsPath></Properties></Service></Services></JalrevikSvcConfig>");
            // Captured before the overwrite so Dispose can restore it; null means there was no
            // value to restore.
            m_oOldValue = Registry.GetValue(KEY, "ConfigFile", null);
            Registry.SetValue(KEY, "ConfigFile", szSvcConfig);
        }

        public void Write(string pszXml)
        {
            File.WriteAllText(SettingsPath, pszXml);
        }

        public void Dispose()
        {
            // With no earlier value, the value is deleted instead of being set to null; the false
            // argument keeps a missing value from throwing.
            if (m_oOldValue != null)
                Registry.SetValue(KEY, "ConfigFile", m_oOldValue);
            else
                using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(@"Software\Jalrevik Technology\Suite\Services\Configuration", true))
                    oKey?.DeleteValue("ConfigFile", false);
        }
    }

    /// <summary>
    /// Tests in this collection share one fixture and do not run in parallel, which they need
    /// because they all rewrite the same file and registry value.
    /// </summary>
    [CollectionDefinition("UsrSettings")]
    public class UsrSettingsCollection : ICollectionFixture<UsrSettingsFixture> { }
}
