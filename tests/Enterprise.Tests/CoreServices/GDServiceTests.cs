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
        private readonly CoreServicesSite m_oSite;
        public GDServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        /// <summary>The user, its profile ("P" + the user) in org "O" + user, unit "U" + user, as the user's default.</summary>
        public static string NewUser()
        {
            string szUsr = "gd" + new Random().Next(10000000, 99999999);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrDefinition (UsrId, UsrPwd, UsrFirstName, UsrDefinition) VALUES (@p0, @p1, 'Ana', @p2)",
                szUsr, JALREVIK.BPMSuite.Common.DorteRen.Engine.ShieldData("pwd1"),
                Encoding.Unicode.GetBytes("<UsrDefinition><Account><PwdLengthMin>4</PwdLengthMin></Account><UsrPwds /></UsrDefinition>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", "O" + szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit')", "U" + szUsr);
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, 'Prof', @p1)", "P" + szUsr,
                Encoding.Unicode.GetBytes("<ProfDefinition><Languages><Language><Description>Spanish</Description><Default>1</Default></Language></Languages></ProfDefinition>"));
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId, OrgDefault) VALUES (@p0, @p1, @p2, @p3, 1)",
                "O" + szUsr, "U" + szUsr, "P" + szUsr, szUsr);
            return szUsr;
        }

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
            Assert.ThrowsAny<FaultException>(() => oClient.Login(new LoginRequest { UsrId = szUsr, UsrPwd = "bad", LanguageId = "English" }));

            oClient.Logout(new LogoutRequest { UsrId = szUsr, SessionToken = oLogin.SessionToken, LanguageId = "English" });
            Assert.ThrowsAny<FaultException>(() => oClient.GetServices(new GetServicesRequest { UsrId = szUsr, SessionToken = oLogin.SessionToken,
                LanguageId = "English", OrgId = "O" + szUsr, UoId = "U" + szUsr, ProfId = "P" + szUsr }));
        }
    }
}
