using System;
using System.Collections.Specialized;
using System.IO;
using JALREVIK.BPMSuite.Login;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// 049: which outcome a login gets from the password check, the account state and the
    /// user's default profile, on the user manager's rows (LoginRows). The user manager's settings
    /// say neither Active Directory nor an external login is used; the session token comes from
    /// the database (setup.sh).
    /// </summary>
    public class LoginOutcomeTests : IDisposable
    {
        private const string KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Jalrevik Technology\Suite\UserManager";
        private readonly object m_oOldSettingsPath;

        private static bool s_bRowsWritten;

        public LoginOutcomeTests()
        {
            if (!s_bRowsWritten)
            {
                LoginRows.Write();
                s_bRowsWritten = true;
            }
            // Where the login looks: the site root (the base directory, which a site has with a
            // trailing separator and a test runner may not) followed by App_Data.
            string szDir = AppDomain.CurrentDomain.BaseDirectory + "App_Data";
            Directory.CreateDirectory(szDir);
            File.WriteAllText(Path.Combine(szDir, "JalrevikTools.xml"),
                "<Tools><Tool><Id>DG</Id><Url>http://127.0.0.1/DigitalGate/</Url></Tool></Tools>");
            string szSettings = Path.Combine(szDir, "LoginTestUsrSettings.xml");
            File.WriteAllText(szSettings, "<Tools><PropertyTabs><Tab><Caption>ADSIImpUsers</Caption><ActiveDirectory><Enabled>0</Enabled></ActiveDirectory>" +
                "<ExternalLogin><Enabled>0</Enabled></ExternalLogin></Tab></PropertyTabs></Tools>");
            m_oOldSettingsPath = Registry.GetValue(KEY, "UsrSettingsPath", null);
            Registry.SetValue(KEY, "UsrSettingsPath", szSettings);
            // Errors go to the log queue, whose provider reads the program's settings once: that is
            // done here, before the fake request (whose settings Mono cannot read outside a site).
            new System.Messaging.MessageQueue(@".\private$\JalrevikLogManager").Dispose();
            // So does the serializer the user manager reads users with.
            new System.Xml.Serialization.XmlSerializer(typeof(JALREVIK.BPMSuite.Common.Entities.UserManagerUser.Users))
                .Deserialize(new StringReader("<Users><User><UsrDate>2000-01-01T00:00:00</UsrDate></User></Users>"));
        }

        public void Dispose()
        {
            if (m_oOldSettingsPath != null)
                Registry.SetValue(KEY, "UsrSettingsPath", m_oOldSettingsPath);
            else
                using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Jalrevik Technology\Suite\UserManager", true))
                    oKey.DeleteValue("UsrSettingsPath", false);
        }

        [Theory]
        [InlineData("tstlogin_ok", "wrong", false, 13)]
        [InlineData("tstlogin_locked", LoginRows.Password, true, (int)LoginState.AccountLocked)]
        [InlineData("tstlogin_noprof", LoginRows.Password, true, (int)LoginState.UnasignedProfile)]
        [InlineData("tstlogin_noright", LoginRows.Password, true, (int)LoginState.AccessDenied)]
        [InlineData("tstlogin_expired", LoginRows.Password, true, (int)LoginState.PasswordExpired)]
        [InlineData("tstlogin_expnoright", LoginRows.Password, true, (int)LoginState.AccessDenied)]
        public void TheLoginOutcomeFollowsPasswordAccountAndProfile(string pszUser, string pszPassword,
            bool pbExpectedReturn, int piExpectedResult)
        {
            NameValueCollection oVariables = new NameValueCollection { { "REMOTE_HOST", "127.0.0.1" } };

            Login oLogin = new Login(pszUser, pszPassword, "", oVariables);

            // The login runs inside the login page's request.
            bool bReturn = QueryStringHelperTests.InRequest(() => oLogin.AuthenticateUser("DG"));
            Assert.Equal(piExpectedResult, oLogin.ValidateResultEx);
            Assert.Equal(pbExpectedReturn, bReturn);
            // Only a valid login or an expired password (which goes on to change it) of a profile
            // with the tool's right gets the tool's address, with the session token.
            if (piExpectedResult == (int)LoginState.PasswordExpired)
            {
                Assert.Equal("http://127.0.0.1/DigitalGate/", oLogin.ToolUrl);
                Assert.False(string.IsNullOrEmpty(oLogin.UserInfo.Guid));
                Assert.EndsWith("&GUID=" + oLogin.UserInfo.Guid + "&ToolId=DG", oLogin.QueryString);
            }
            else
            {
                Assert.Null(oLogin.ToolUrl);
            }
        }
    }
}
