using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Elrevio.LorneZa.Helpers.Data;
using ServiceInterface.BusinessProcess.MessageContracts;
using ServiceInterface.BusinessProcess.ServiceContracts;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>127 BPService on the served site, on rows of the BP engine's tables (db/Jalrevik/054) made
    /// for each test.</summary>
    [Collection("CoreServicesSite")]
    public class BPServiceTests
    {
        private readonly CoreServicesSite m_oSite;
        public BPServiceTests(CoreServicesSite poSite) { m_oSite = poSite; }

        [Fact]
        public void A_package_is_read_with_the_token_its_first_read_binds_and_refused_to_another()
        {
            int iTrxId = new Random().Next(100000000, 900000000);
            string szDefinition = "<Attributes><JalrevikAttributes>"
                + "<Attribute><AtrId>PkgId</AtrId><AtrValue>7</AtrValue></Attribute><Attribute><AtrId>OrgId</AtrId><AtrValue>ORG</AtrValue></Attribute>"
                + "<Attribute><AtrId>TrxId</AtrId><AtrValue>" + iTrxId + "</AtrValue></Attribute></JalrevikAttributes>"
                + "<DataRiverAttributes><Attribute><AtrId>Amount</AtrId><AtrValue>125.50</AtrValue></Attribute></DataRiverAttributes></Attributes>";
            CoreServicesSite.Exec(EService.Jalrevik, "INSERT INTO BprPackageRepository (TrxId, InstDefinition, TrxDate) VALUES (@p0, @p1, @p2)",
                iTrxId, Encoding.Unicode.GetBytes(szDefinition), DateTime.Now);
            var oClient = m_oSite.Client<IBPService>("BPService.svc");

            var oPackage = oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package;
            Assert.Equal(7, oPackage.Id);
            Assert.Equal("ORG", oPackage.OrgId);
            Assert.Equal(iTrxId, oPackage.TrxId);
            Assert.Equal("125.50", Assert.Single(oPackage.DataRiverAttributes, a => a.Id == "Amount").Value);

            Assert.Equal(7, oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package.Id);
            Assert.ThrowsAny<FaultException>(() => oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-2", LanguageId = "English" }));
            Assert.Equal(7, oClient.PackageGetOneWithToken(new PackageGetOneTokenRequest { TrxId = iTrxId, Token = "tk-1", LanguageId = "English" }).Package.Id);
        }
    }
}
