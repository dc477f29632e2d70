/*
 * Each test replaces the shared settings file through the fixture and only then creates the
 * reader, so it sees that test's content. The reader then returns one value, checked against the
 * expected result.
 */
using Jalrevik.UsrSettings;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>107: the user manager's settings, read from the file the USM service names.</summary>
    [Collection("UsrSettings")]
    public class UsrSettingsTests
    {
        private readonly UsrSettingsFixture m_oFixture;

        public UsrSettingsTests(UsrSettingsFixture poFixture)
        {
            m_oFixture = poFixture;
        }

        [Fact]
        public void WebSiteValueIsReadFromAppSettingsOfTheUsmSettingsFile()
        {
            m_oFixture.Write("<UsrSettings><AppSettings><add key='UsrMngGridItemsCount' value='25' /></AppSettings></UsrSettings>");

            Tools oTools = new Tools();

            Assert.Equal("25", oTools.UsrTabsGetWebSiteValue("UsrMngGridItemsCount"));
            // A key that is absent from AppSettings yields an empty string, not null.
            Assert.Equal("", oTools.UsrTabsGetWebSiteValue("CnnMngGridItemsCount"));
        }

        /// <summary>
        /// Only the cases "1" and "0" parse as numbers. The text "yes" and an empty element both
        /// come out false, like a zero.
        /// </summary>
        [Theory]
        [InlineData("<Enabled>1</Enabled>", true)]
        [InlineData("<Enabled>0</Enabled>", false)]
        [InlineData("<Enabled>yes</Enabled>", false)]
        [InlineData("", false)]
        public void ExternalLoginIsOnOnlyForAPositiveNumber(string pszEnabled, bool pbExpected)
        {
            m_oFixture.Write("<UsrSettings><Tools><PropertyTabs><Tab><Caption>ADSIImpUsers</Caption><ExternalLogin>" +
                pszEnabled + "</ExternalLogin></Tab></PropertyTabs></Tools></UsrSettings>");

            Assert.Equal(pbExpected, new Tools().UsrTabsGetExternalLoginValue());
        }

        /// <summary>
        /// Only the exact lowercase 'false' turns DTC off. 'False' and a missing Transactions
        /// element both leave it available, so the comparison is case-sensitive and the default is
        /// on.
        /// </summary>
        [Theory]
        [InlineData("<Transactions><DTC Disponible='false' /></Transactions>", false)]
        [InlineData("<Transactions><DTC Disponible='true' /></Transactions>", true)]
        [InlineData("<Transactions><DTC Disponible='False' /></Transactions>", true)]
        [InlineData("", true)]
        public void DtcIsAvailableUnlessMarkedFalse(string pszTransactions, bool pbExpected)
        {
            m_oFixture.Write("<UsrSettings>" + pszTransactions + "</UsrSettings>");

            Assert.Equal(pbExpected, new Transactions().DTCDisponible);
        }

        [Fact]
        public void DefaultUserDefinitionIsACopyOfUsersUsrDefinition()
        {
            m_oFixture.Write("<UsrSettings><Users><UsrDefinition><Account><PwdLength>12</PwdLength></Account></UsrDefinition></Users></UsrSettings>");

            var oNode = new UsersConfig().DefaultDefinitionGet();

            // The returned node keeps the UsrDefinition element name and its children, so the
            // relative path Account/PwdLength resolves to 12.
            Assert.Equal("UsrDefinition", oNode.Name);
            Assert.Equal("12", oNode.SelectSingleNode("Account/PwdLength").InnerText);
        }
    }
}
