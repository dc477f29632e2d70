/*
 * Checks the business-process XML translators in process, without the served site. One test turns
 * the engine's inbox XML into an InboxBE. Another builds inbox rows in a DataSet and checks how
 * many cases each search mode keeps. A third reads a menu item's filter operator from XML and maps
 * it back to its enum through InboxBL.GetOperatorType.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Linq;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessEntities.BusinessProcess.TreeView;
using BusinessLogic.BusinessProcess;
using BusinessLogic.BusinessProcess.XmlTranslators;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>
    /// 009 XmlTranslators: the engine's inbox and menu XML and the inbox rows as entities.
    /// </summary>
    public class XmlTranslatorTests
    {
        /// <summary>
        /// One instance that is due, has one attribute, has a DueLog pair checked against a fixed
        /// date below, is locked by "luis", and has column visibility flags under InBoxConfig.
        /// </summary>
        private const string INBOX = @"<Inbox>
  <Properties><PngId>7</PngId><VersionId>2</VersionId><PngDescription>Compras</PngDescription><SubProId>1</SubProId>
    <ActDescription>Aprobar</ActDescription><ActExecutionType>Manual</ActExecutionType><ActId>3</ActId><ActType>Human</ActType>
    <OrgId>ORG</OrgId><UoId>UO</UoId><PrfId>PRF</PrfId>
    <Pages><CurrentPage>1</CurrentPage><ItemsCount>1</ItemsCount><PagesCount>1</PagesCount><RowsByPage>10</RowsByPage></Pages></Properties>
  <Instances>
    <Instance>
      <Properties><Id>42</Id><ActId>3</ActId><Description>Pedido 42</Description><Due>1</Due><ISPAState>0</ISPAState>
        <DueLog><DueTime><DateValue>43831</DateValue><TimeValue>5</TimeValue></DueTime></DueLog>
        <Attributes><Attribute><AttributeId>Monto</AttributeId><AttributeValue>100</AttributeValue></Attribute></Attributes>
        <From><UsrProperties><UsrId>ana</UsrId><FirstName>Ana</FirstName><LastName>Paz</LastName><Gender>F</Gender><EMail>ana@x</EMail></UsrProperties></From>
        <PngInsIdMonoInst>0</PngInsIdMonoInst><Started>2020-01-01T08:00:00</Started><SubProId>1</SubProId>
        <InBoxConfig><Items><Item><From><Visible>1</Visible></From><Started><Visible>0</Visible></Started><Due><Visible>1</Visible></Due>
          <Instance><Visible>1</Visible></Instance><MonoInstanceButton><Visible>1</Visible></MonoInstanceButton></Item></Items></InBoxConfig>
      </Properties>
      <Locked><Lock><UsrProperties><UsrId>luis</UsrId><FirstName>Luis</FirstName><LastName>Gil</LastName><Gender>M</Gender><EMail>luis@x</EMail></UsrProperties></Lock></Locked>
    </Instance>
  </Instances>
</Inbox>";

        [Fact]
        public void Engine_inbox_xml_becomes_the_inbox_with_its_cases_and_visible_columns()
        {
            XmlDocument oDoc = new XmlDocument();
            oDoc.LoadXml(INBOX);

            // The translator receives the root Inbox element, not the document.
            InboxBE oInbox = XmlInboxTranslator.TranslateXml(oDoc.DocumentElement);

            Assert.Equal(7, oInbox.Properties.PngId);
            Assert.Equal("Aprobar", oInbox.Properties.ActDescription);
            Assert.Equal(10, oInbox.Properties.Pages.RowsByPage);
            InboxInstanceBE oCase = Assert.Single(oInbox.Instances);
            Assert.Equal(42, oCase.InsId);
            // The text "1" in Due must read as true.
            Assert.True(oCase.Due);
            // The DueLog pair from the XML must translate to exactly this date and time.
            Assert.Equal(new DateTime(2020, 1, 1, 12, 0, 0), oCase.DueLog);
            Assert.Equal("100", Assert.Single(oCase.Attributes).Value);
            // A Lock entry under Locked makes the case locked, and its user becomes LockedBy.
            Assert.True(oCase.Locked);
            Assert.Equal("luis", oCase.LockedBy.UsrId);
            Assert.Equal("ana@x", oCase.From.Email);
            Assert.True(oInbox.Properties.Config.FromIsVisible);
            // Started has Visible 0, so it is the one column flag expected to be false.
            Assert.False(oInbox.Properties.Config.StartedIsVisible);
            Assert.True(oInbox.Properties.Config.MonoInstanceButtonIsVisible);
        }

        /// <summary>
        /// Two rows for the same instance 42 differ only in activity, due, lock and DueLog.
        /// FullSearch keeps both as cases, and every other mode shown keeps just one.
        /// </summary>
        [Theory]
        [InlineData(BPModeSearchBE.FullSearch, 2)]
        [InlineData(BPModeSearchBE.VistaFiltro, 1)]
        [InlineData(BPModeSearchBE.JalrevikParaHoy, 1)]
        public void Inbox_rows_keep_one_case_per_instance_except_in_full_search(BPModeSearchBE peMode, int piCases)
        {
            DataTable dt = new DataTable();
            // Every column except DueLog is created as a string column, so the translator must
            // parse the numbers and dates from text.
            foreach (string szColumn in new[] { "OrgId", "UoId", "PrfId", "PngId", "VersionId", "InsId", "ProId", "ActId", "ISPADue", "ISPADate", "ISPAState", "ISPALock", "ISPAUsrIdLock", "PngInsIdMonoInst", "UsrId" })
                dt.Columns.Add(szColumn);
            dt.Columns.Add("DueLog", typeof(byte[]));
            // The null DueLog is stored as DBNull, giving a row with no due log.
            dt.Rows.Add("ORG", "UO", "PRF", "7", "2", "42", "1", "3", "0", "2020-01-01", "0", "0", "", "", "ana", null);
            // The second row is due, locked by "luis", and carries a UTF-16 DueLog.
            dt.Rows.Add("ORG", "UO", "PRF", "7", "2", "42", "1", "4", "1", "2020-01-02", "0", "1", "luis", "", "ana",
                System.Text.Encoding.Unicode.GetBytes("<DueLog><DueTime><DateValue>43831</DateValue><TimeValue>5</TimeValue></DueTime></DueLog>"));
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            InboxBE oInbox = XmlInboxTranslator.TranslateXmlInboxFromDataSet(ds, peMode);

            Assert.Equal(piCases, oInbox.Instances.Count);
            // In every mode the first case comes from the first row, with activity 3.
            Assert.Equal(3, oInbox.Instances[0].ActId);
            Assert.Equal(7, oInbox.Properties.PngId);
        }

        /// <summary>
        /// Each SQL-style token must map to its InstanceEvalOperatorType member.
        /// </summary>
        [Theory]
        [InlineData("=", InstanceEvalOperatorType.Equal)]
        [InlineData(">", InstanceEvalOperatorType.Major)]
        [InlineData("<", InstanceEvalOperatorType.Minor)]
        [InlineData(">=", InstanceEvalOperatorType.HigherOrEqual)]
        [InlineData("<=", InstanceEvalOperatorType.LessOrEqual)]
        [InlineData("<>", InstanceEvalOperatorType.Unlike)]
        [InlineData("LIKE", InstanceEvalOperatorType.Like)]
        [InlineData("LIKER", InstanceEvalOperatorType.LikeRight)]
        [InlineData("LIKEL", InstanceEvalOperatorType.LikeLeft)]
        [InlineData("IN", InstanceEvalOperatorType.In)]
        public void Menu_filter_operator_survives_being_stored_by_name_and_read_again(string pszToken, InstanceEvalOperatorType peExpected)
        {
            // SecurityElement.Escape turns tokens such as "<>" into "&lt;&gt;", so they parse as
            // element text instead of breaking the XML.
            XElement oNode = XElement.Parse(@"<MenuItem><MenuItemId>1</MenuItemId><Key>K1</Key><Type>Activity</Type><Description>Pendientes</Description>
  <BusinessProcessProperties><ActId>3</ActId><SubProId>1</SubProId>
    <Filters><Filter><FilterId>1</FilterId><AtrId>Monto</AtrId><AtrValue>100</AtrValue><EvalType>" + System.Security.SecurityElement.Escape(pszToken) + @"</EvalType></Filter></Filters>
    <Functions/></BusinessProcessProperties><MenuItems/></MenuItem>");

            MenuItemBE oMenuItem = XmlTreeViewTranslator.TranslateMenuItemXml(oNode);

            Assert.Equal(MenuItemType.Activity, oMenuItem.Type);
            // The filter's EvalType, as set by the menu translator, must map back through
            // GetOperatorType to the expected operator.
            Assert.Equal(peExpected, InboxBL.GetOperatorType(Assert.Single(oMenuItem.BusinessProcessProperties.Filters).EvalType));
        }
    }
}
