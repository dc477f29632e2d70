using System;
using System.Linq;
using System.Security;
using Jalrevik.Forms.Utils.PbpInterface;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>089: reading a process file (.pbp root BPDefinition, .pbpx root designerModel).</summary>
    public class PbpInterfaceTests
    {
        /// <summary>
        /// "I" marks the initial activity; ExecutionType "M" is manual and "A" automatic. Default 1
        /// marks the description read as Default.
        /// </summary>
        private static string Activity(int id, string type, string execution)
        {
            return "<Activity><ActId>" + id + "</ActId><SubProId>0</SubProId><Type>" + type + "</Type><ExecutionType>" + execution + "</ExecutionType>" +
                   "<Description><Languages><Language><LanguageId>es</LanguageId><Description>Act " + id + "</Description><Default>1</Default></Language></Languages></Description>" +
                   "<Events /></Activity>";
        }

        private static string Attribute(string id)
        {
            return "<Attribute><AtrId>" + id + "</AtrId><AtrInitialValue /><Description><Languages /></Description><Documentation><Languages /></Documentation></Attribute>";
        }

        private static string MenuItem(int actId)
        {
            return "<MenuItem><Type>Activity</Type><BusinessProcessProperties><ActId>" + actId + "</ActId></BusinessProcessProperties></MenuItem>";
        }

        // Activities 1 (initial) and 2 (manual) are on a profile's menu; 3 is manual but on no menu;
        // 4 is on the menu but automatic.
        private static readonly string Definition =
            "<BPDefinition><JalrevikBPEngine><BusinessProcess>" +
            "<Activities>" + Activity(1, "I", "A") + Activity(2, "A", "M") + Activity(3, "A", "M") + Activity(4, "A", "A") + "</Activities>" +
            "<Attributes>" + Attribute("UsrId") + Attribute("OrgId") + Attribute("PathFilesUpload") + Attribute("NroCliente") + Attribute("usrid") + "</Attributes>" +
            "<Profiles><Profile><MenuItems>" + MenuItem(1) + "<MenuItem><Type>Folder</Type><MenuItems>" + MenuItem(2) + MenuItem(4) + "</MenuItems></MenuItem></MenuItems></Profile></Profiles>" +
            "</BusinessProcess></JalrevikBPEngine></BPDefinition>";

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FrontActivitiesAreTheInitialOrManualOnesOnAProfileMenu(bool designerModel)
        {
            // The designer form carries the whole definition escaped in its pBPScheme attribute.
            // Both forms must read the same.
            string xml = designerModel
                ? "<designerModel pBPScheme=\"" + SecurityElement.Escape(Definition) + "\" />"
                : Definition;

            Engine engine = new Engine(xml);

            // Activity 3 is on no menu and 4 is automatic. A nested folder item still counts as on
            // the menu.
            Assert.Equal(new[] { 1, 2 }, engine.GetFrontActivities().Select(a => a.ActId).ToArray());
            Assert.Equal(4, engine.GetActivities().Count);
            // Index 1 is activity 2; activities keep their order in the definition.
            Assert.Equal("Act 2", engine.GetActivities()[1].Description.Single(d => d.Default).Description);
        }

        [Fact]
        public void UserAttributesLeaveOutThePredefinedOnesByExactName()
        {
            Engine engine = new Engine(Definition);

            // UsrId, OrgId and PathFilesUpload are left out, but "usrid" stays because names are
            // compared exactly, case included.
            Assert.Equal(new[] { "NroCliente", "usrid" }, engine.GetUserAttributes().Select(a => a.AttrId).ToArray());
        }

        [Fact]
        public void TextThatIsNotXmlIsRefusedWithTheReason()
        {
            // The root element is never closed, so the text cannot be parsed. The message starts
            // with the fixed text and then gives the reason.
            Exception ex = Assert.Throws<Exception>(() => new Engine("<BPDefinition>"));

            Assert.StartsWith("No se puede interpretar el xml del proceso de negocios.", ex.Message);
        }
    }
}
