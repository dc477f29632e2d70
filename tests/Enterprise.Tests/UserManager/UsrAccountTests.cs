/*
 * Checks Account.UsrUpdateAccount on the default user definition that UsersConfig reads from the
 * settings the shared UsrSettings fixture writes. Each test writes its own settings first, so the
 * account values are known before the update. The update is expected to overwrite values while
 * keeping a CDATA wrapper, to move a past or present expiry date forty-five days ahead, and to
 * refuse a definition without an Account element.
 */
using System;
using System.Globalization;
using System.Xml;
using Jalrevik.UsrInterface;
using Jalrevik.UsrSettings;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// 105: the account part of a user's definition (password length, expiry, lock) as the
    /// default definition of the settings gives it, and the licence check before a user is added.
    /// </summary>
    [Collection("UsrSettings")]
    public class UsrAccountTests
    {
        private readonly UsrSettingsFixture m_oFixture;

        public UsrAccountTests(UsrSettingsFixture poFixture)
        {
            m_oFixture = poFixture;
        }

        /// <summary>
        /// Writes settings whose PwdLength holds the given raw XML, plain text or CDATA, then reads
        /// back the default definition built from them.
        /// </summary>
        private XmlNode DefaultDefinition(string pszPwdLength)
        {
            m_oFixture.Write("<UsrSettings><Users><UsrDefinition><Account><ChangeNextLogon>1</ChangeNextLogon>" +
                "<DaysToExpire>0</DaysToExpire><InvalidsAttemps>0</InvalidsAttemps><InvalidsAttempsCount>0</InvalidsAttempsCount>" +
                "<PwdLength>" + pszPwdLength + "</PwdLength><Locked>0</Locked><ExpireDate></ExpireDate>" +
                "</Account></UsrDefinition></Users></UsrSettings>");
            return new UsersConfig().DefaultDefinitionGet();
        }

        [Theory]
        [InlineData("8")]
        [InlineData("<![CDATA[8]]>")]
        public void AccountValuesAreWrittenIntoTheDefinitionKeepingCData(string pszPwdLength)
        {
            XmlNode oDefinition = DefaultDefinition(pszPwdLength);

            new Account().UsrUpdateAccount(oDefinition, 0, 30, 3, 1, 14, 1, DateTime.Now.AddDays(10));

            XmlNode oPwdLength = oDefinition.SelectSingleNode("Account/PwdLength");
            Assert.Equal("14", oPwdLength.InnerText);
            // The node type of PwdLength's first child shows whether the CDATA wrapper survived
            // the update.
            Assert.Equal(pszPwdLength.StartsWith("<![CDATA[") ? XmlNodeType.CDATA : XmlNodeType.Text, oPwdLength.FirstChild.NodeType);
            Assert.Equal("30", oDefinition.SelectSingleNode("Account/DaysToExpire").InnerText);
            Assert.Equal("1", oDefinition.SelectSingleNode("Account/Locked").InnerText);
            Assert.Equal("0", oDefinition.SelectSingleNode("Account/ChangeNextLogon").InnerText);
        }

        [Theory]
        [InlineData(-1, 45)]
        [InlineData(0, 45)]
        [InlineData(10, 10)]
        public void APastExpiryDateBecomesFortyFiveDaysFromNow(int piDaysFromNow, int piExpectedDays)
        {
            XmlNode oDefinition = DefaultDefinition("8");

            new Account().UsrUpdateAccount(oDefinition, 0, 0, 0, 0, 8, 0, DateTime.Now.AddDays(piDaysFromNow));

            DateTime dtStored = DateTime.Parse(oDefinition.SelectSingleNode("Account/ExpireDate").InnerText, CultureInfo.CurrentCulture);
            // Allows from one day under to a hundredth of a day over the expected count, e.g. 44
            // to 45.01 when 45 is expected.
            Assert.InRange((dtStored - DateTime.Now).TotalDays, piExpectedDays - 1, piExpectedDays + 0.01);
        }

        [Fact]
        public void ADefinitionWithoutAccountIsRefused()
        {
            m_oFixture.Write("<UsrSettings><Users><UsrDefinition><Properties /></UsrDefinition></Users></UsrSettings>");
            XmlNode oDefinition = new UsersConfig().DefaultDefinitionGet();

            Exception oEx = Assert.ThrowsAny<Exception>(() => new Account().UsrUpdateAccount(oDefinition, 0, 0, 0, 0, 8, 0, DateTime.Now));
            // Only the start of the message is fixed, so text appended after it does not affect
            // the check.
            Assert.StartsWith("Error: problemas al intentar datos de una cuenta de Usuario.", oEx.Message);
        }
    }
}
