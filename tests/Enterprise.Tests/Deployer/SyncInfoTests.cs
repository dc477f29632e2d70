/*
 * Builds a process definition with two languages, each describing the process as "Alta @Org-Id",
 * and runs UpdateSyncInfo on it. It then checks that both descriptions now read "Alta 10-Ventas",
 * so the placeholder becomes the "10" and "Ventas" arguments joined by a hyphen.
 */
using System.Xml;
using Xunit;

namespace Enterprise.Tests.Deployer
{
    /// <summary>015 JalrevikSync.Engine.UpdateSyncInfo: the organization goes into every language's process description.</summary>
    public class SyncInfoTests
    {
        [Fact]
        public void TheOrganizationReplacesThePlaceholderInEachLanguage()
        {
            var dom = new XmlDocument();
            dom.LoadXml("<BPDefinition><JalrevikBPEngine><BusinessProcess><Properties><Description><Languages>" +
                "<Language><LanguageId>Spanish</LanguageId><Default>1</Default><Description>Alta @Org-Id</Description></Language>" +
                "<Language><LanguageId>English</LanguageId><Default>0</Default><Description>Alta @Org-Id</Description></Language>" +
                "</Languages></Description><Synchronize /></Properties><Profiles /></BusinessProcess></JalrevikBPEngine></BPDefinition>");

            new global::Deployer.BC.Jalrevik.JalrevikSync.Engine().UpdateSyncInfo(ref dom, 7, "http://127.0.0.1/soap", "admin", "pwd", "10", "1", "Ventas");

            XmlNodeList descriptions = dom.SelectNodes("//Properties/Description/Languages/Language/Description");
            // The second language has Default 0, so this check shows that the placeholder is
            // replaced in non-default languages too.
            Assert.Equal("Alta 10-Ventas", descriptions[0].InnerText);
            Assert.Equal("Alta 10-Ventas", descriptions[1].InnerText);
        }
    }
}
