/*
 * Tests the GDService contract over HTTP against the site that the shared CoreServicesSite
 * collection fixture serves. Each test first seeds its own user with NewUser, using plain SQL
 * inserts through CoreServicesSite.Exec. It then gets a session token with Login and passes that
 * token, with the same user id, to every later call. TorvaTraEngineTests also calls NewUser to get
 * a user for its packages. The user ids are random, so tests rarely share rows, and nothing they
 * insert is deleted afterwards.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.GeneralDomain.MessageContracts;
using ServiceInterface.GeneralDomain.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>129 GDService on the served site, on a user of the user manager's tables (db/Jalrevik/105)
    /// made for each test: organization, unit and profile (language Spanish), password "pwd1".</summary>
    [Collection("CoreServicesSite")]
    public class GDServiceTests
    {
        /// <summary>
        /// Keeps the collection's shared site fixture so each test can open channels to its .svc
        /// endpoints.
        /// </summary>
        private readonly CoreServicesSite m_oSite;
        public GDServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        /// <summary>The user, its profile ("P" + the user) in org "O" + user, unit "U" + user, as the user's default.</summary>
        public static string NewUser()
        {
            // Random.Next excludes its upper bound, so the suffix runs from 10000000 to 99999998
            // and is always eight digits. An example id is "gd12345678", which gives org
            // "Ogd12345678", unit "Ugd12345678" and profile "Pgd12345678".
            string szUsr = "gd" + new Random().Next(10000000, 99999999);
            // The password is stored as ShieldData("pwd1"). The definition XML is stored as UTF-16
            // bytes, with a minimum password length of 4 and an empty UsrPwds list. The
            // password-change test depends on both: it expects the 2-character "p2" to be refused,
            // and it expects an entry to appear under UsrPwds.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrDefinition) VALUES (@p0, @p1, 'Ana', @p2)",
                szUsr, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("pwd1"),
                Encoding.Unicode.GetBytes("<UsrDefinition><Account><PwdLengthMin>4</PwdLengthMin></Account><UsrPwds /></UsrDefinition>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", "O" + szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit')", "U" + szUsr);
            // The profile lists Spanish as its only, default language, so GetDefaultLanguage is
            // expected to answer "Spanish" even though requests ask for English.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, 'Prof', @p1)", "P" + szUsr,
                Encoding.Unicode.GetBytes("<ProfDefinition><Languages><Language><Description>Spanish</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            // OrgDefault = 1 makes this org, unit and profile triple the user's default, which the
            // login test reads back from LoginResponse.User.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault) VALUES (@p0, @p1, @p2, @p3, 1)",
                "O" + szUsr, "U" + szUsr, "P" + szUsr, szUsr);
            return szUsr;
        }

        /// <summary>
        /// Always sends "pwd1", so it only works before a password change. After a change, the test
        /// calls Login on the client directly with the new password.
        /// </summary>
        private LoginResponse Login(IGDService poClient, string pszUsr)
        {
            return poClient.Login(new LoginRequest { UsrId = pszUsr, UsrPwd = "pwd1", LanguageId = "English" });
        }

        [Fact]
        public void Login_gives_a_token_with_the_default_profile_and_logout_expires_it()
        {
            string szUsr = NewUser();
            var oClient = m_oSite.Client<IGDService>("GDService.svc");

            var oLogin = Login(oClient, szUsr);
            Assert.False(string.IsNullOrEmpty(oLogin.SessionToken));
            Assert.Equal("P" + szUsr, oLogin.User.DefaultProfile.Id);
            Assert.Equal("U" + szUsr, oLogin.User.DefaultOperationalUnit.Id);
            Assert.Equal("O" + szUsr, oLogin.User.DefaultOrganization.Id);
            // A wrong password must fail with the fault code named PermissionDenied, not just any
            // fault.
            Assert.Equal("PermissionDenied", Assert.ThrowsAny<FaultException>(() => oClient.Login(new LoginRequest { UsrId = szUsr, UsrPwd = "bad", LanguageId = "English" })).Code.Name);
            // basicHttpBinding brings no Windows identity: the integrated login finds no user
            Assert.Equal("PermissionDenied", Assert.ThrowsAny<FaultException>(() => oClient.LoginWindowsSecurityWithLanguage(new LoginRequest { LanguageId = "English" })).Code.Name);

            // Logout receives the token from the successful login. The GetServices call below must
            // then fault with that same token, even though every other field is valid.
            oClient.Logout(new LogoutRequest { UsrId = szUsr, SessionToken = oLogin.SessionToken, LanguageId = "English" });
            Assert.ThrowsAny<FaultException>(() => oClient.GetServices(new GetServicesRequest { UsrId = szUsr, SessionToken = oLogin.SessionToken,
                LanguageId = "English", OrgId = "O" + szUsr, UoId = "U" + szUsr, ProfId = "P" + szUsr }));
        }
        [Fact]
        public void The_lookups_give_the_stored_services_language_user_profiles_properties_and_right_default()
        {
            string szUsr = NewUser(), szPrf = "P" + szUsr;
            // The service window id is drawn from 100000000 to 899999999, separate from the user
            // id's range.
            int iSvc = new Random().Next(100000000, 900000000);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrSvcWndDefinition (SvcWndId, SvcWndDescription, SvcWndType) VALUES (@p0, 'Inbox', 'BPW')", iSvc);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrSvcWnds (OrgId, UoId, ProfId, SvcWndId, SvcWndOrder) VALUES (@p0, @p1, @p2, @p3, 2)", "O" + szUsr, "U" + szUsr, szPrf, iSvc);
            // The user id is reused as the group id, so the group is unique to this test.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO ExtGroups (GrpId) VALUES (@p0)", szUsr);
            // The same Color item gets three different values: default "blue" here, "red" for the
            // profile and "green" for the user. Each lookup can then be told apart by the value it
            // returns.
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO ExtItems (GrpId, ItemId, ItemDefault) VALUES (@p0, 'Color', 'blue')", szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO PrfAddProps (ProfId, GrpId, ItemId, ItemValue) VALUES (@p0, @p1, 'Color', 'red')", szPrf, szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrAddProps (UsrId, GrpId, ItemId, ItemValue) VALUES (@p0, @p0, 'Color', 'green')", szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrRgtItems (GrpId, ItemId, ItemDefValue) VALUES (@p0, 'Export', '1')", szUsr);
            var oClient = m_oSite.Client<IGDService>("GDService.svc");
            string szToken = Login(oClient, szUsr).SessionToken;

            // Assert.Single requires exactly one service window linked to the org, unit and
            // profile triple, which is the one seeded above with order 2.
            var oService = Assert.Single(oClient.GetServices(new GetServicesRequest { UsrId = szUsr, SessionToken = szToken, LanguageId = "English",
                OrgId = "O" + szUsr, UoId = "U" + szUsr, ProfId = szPrf }).Servicios);
            Assert.Equal(iSvc, oService.Id);
            Assert.Equal("Inbox", oService.Description);
            Assert.Equal("Spanish", oClient.GetDefaultLanguage(new GetDefaultLanguageRequest { UsrId = szUsr, SessionToken = szToken }).Language.LanguageId);
            Assert.Equal("Ana", oClient.UsrGetOneUser(new UsrGetOneUserRequest { UsrId = szUsr, SessionToken = szToken, LanguageId = "English" }).User.UsrFirstName);
            var oOrg = Assert.Single(oClient.GetOrgUoProf(new GetOrgUoProfRequest { UsrId = szUsr, SessionToken = szToken, LanguageId = "English" }).OrgUoProf.Organizations);
            Assert.Equal("O" + szUsr, oOrg.Organization.Id);
            // The nested Assert.Single calls require exactly one unit under the org and exactly
            // one profile under that unit.
            Assert.Equal(szPrf, Assert.Single(Assert.Single(oOrg.OperationalUnits).Profiles).Profile.Id);
            Assert.Equal("red", oClient.AddPropPrfGetOne(new AddPropPrfGetOneRequest { UsrId = szUsr, SessionToken = szToken, PrfId = szPrf, GrpId = szUsr, ItemId = "Color" }).AddPropValue);
            Assert.Equal("blue", oClient.AddPropDefGetOne(new AddPropDefGetOneRequest { UsrId = szUsr, SessionToken = szToken, GroupId = szUsr, ItemId = "Color" }).DefaultAddPropValue);
            Assert.Equal("green", oClient.AddPropUsrGetOne(new AddPropUsrGetOneRequest { UsrId = szUsr, SessionToken = szToken, GroupId = szUsr, ItemId = "Color" }).AddPropValue);
            Assert.Equal("1", oClient.RightDefGetOne(new RightDefGetOneRequest { UsrId = szUsr, SessionToken = szToken, GroupId = szUsr, ItemId = "Export" }).RightDefaultValue);
        }
        [Fact]
        public void A_changed_password_is_stored_shielded_with_the_old_one_in_the_definition_and_two_log_rows()
        {
            string szUsr = NewUser();
            var oClient = m_oSite.Client<IGDService>("GDService.svc");
            string szToken = Login(oClient, szUsr).SessionToken;
            // Builds a change request for the logged-in session from a current password and a new
            // one.
            Func<string, string, UsrChangePasswordRequest> fnRequest = (c, n) => new UsrChangePasswordRequest { UsrId = szUsr, SessionToken = szToken,
                LanguageId = "English", CurrentPassword = c, NewPassword = n };

            // A wrong current password must fault before the length rule is involved.
            Assert.ThrowsAny<FaultException>(() => oClient.UsrChangePassword(fnRequest("bad", "pwd22")));
            // The current password is right, but "p2" is 2 characters, below the PwdLengthMin of 4
            // stored in the definition.
            Assert.ThrowsAny<FaultException>(() => oClient.UsrChangePassword(fnRequest("pwd1", "p2")));
            oClient.UsrChangePassword(fnRequest("pwd1", "pwd22"));

            // The check applies ShieldData to the stored value and expects the plain "pwd22" back.
            // It therefore relies on ShieldData reversing its own output.
            Assert.Equal("pwd22", JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData((string)CoreServicesSite.Scalar(EService.Jalrevik,
                "SELECT UsrPwd FROM UsrDefinition WHERE UsrId = @p0", szUsr)));
            // Read back as UTF-16, matching how NewUser wrote the definition.
            string szDefinition = Encoding.Unicode.GetString((byte[])CoreServicesSite.Scalar(EService.Jalrevik, "SELECT UsrDefinition FROM UsrDefinition WHERE UsrId = @p0", szUsr));
            // UsrPwds was empty when the user was made, so a dated UsrPwd entry shows the old
            // password was recorded.
            Assert.Contains("<UsrPwds><UsrPwd><Date>", szDefinition);
            // The two log events are joined in UsrLogId order, so this checks both the count and
            // the order: the password change first, then the unlock.
            Assert.Equal("Password Change|UnLock Account", CoreServicesSite.Scalar(EService.Jalrevik,
                "SELECT string_agg(LogEvent, '|' ORDER BY UsrLogId) FROM UsrLogs WHERE UsrId = @p0", szUsr));
            Assert.False(string.IsNullOrEmpty(oClient.Login(new LoginRequest { UsrId = szUsr, UsrPwd = "pwd22", LanguageId = "English" }).SessionToken));
        }
    }
}
