using System;
using System.Text;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// The DigitalGate portal (078) in headless Chromium, entered with the block the login makes: its client
    /// scripts (Includes/*.js), the master's startup block and the text trace.
    /// </summary>
    [Collection("PortalSite")]
    public class PortalBrowserTests
    {
        private const string Portal = "http://127.0.0.1/DigitalGate60/";

        /// <summary>The rows of PortalSiteTests.ProcessRows for a new profile; the browser on the portal's process tree.</summary>
        private static int OpenPortal(Chromium poBrowser, out string pszUsr)
        {
            string szPrf = "TP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            int iPngId = PortalSiteTests.ProcessRows(szPrf);
            pszUsr = szPrf.ToLower();
            poBrowser.Go(Portal + "default.aspx" + PortalSite.Entry(pszUsr, "pwd1", "TSTPORTAL", "TSTPORTAL", szPrf));
            return iPngId;
        }

        /// <summary>The process expanded in the tree and its node "Pending" clicked.</summary>
        private static void ClickPending(Chromium poBrowser)
        {
            poBrowser.Click("document.getElementById('ctl00_treeView_0_img')");
            Assert.True(poBrowser.Wait("document.getElementById('ctl00_treeView_0_0_txt').offsetHeight > 0", 5000), poBrowser.ErrorText());
            poBrowser.Loading(() => poBrowser.Click("document.getElementById('ctl00_treeView_0_0_txt')"));
        }

        /// <summary>The node "Pending" clicked in the tree: the node's inbox.</summary>
        private static int OpenInbox(Chromium poBrowser, out string pszUsr)
        {
            int iPngId = OpenPortal(poBrowser, out pszUsr);
            ClickPending(poBrowser);
            Assert.Contains("Containers/cntInbox.aspx?", (string)poBrowser.Eval("location.href"));
            return iPngId;
        }

        private static string Row(int piInsId) { return "document.querySelector(\"tr[insID='" + piInsId + "'] td:last-child\")"; }

        private static string Shown(int piInsId) { return "getComputedStyle(document.querySelector(\"tr[insID='" + piInsId + "']\")).display != 'none'"; }

        private static string TextTrace(string pszUsr, int piPngId)
        {
            return Portal + "Containers/cntTextTraceWrapper.aspx?UserID=" + pszUsr + "&OrganizationID=TSTPORTAL&OperationalUnitID=TSTPORTAL&ProfileID=" + pszUsr.ToUpper()
                + "&InstanceID=" + (piPngId + 1) + "&BusinessProcessID=" + piPngId + "&VersionID=1&ActivityID=4&LanguageID=English";
        }

        /// <summary>Activity 4 of the first instance logged by the user: started (action 1), and finished (action 0) when asked, with Region=North.</summary>
        private static void LogActivity(string pszUsr, int piPngId, bool pbFinished)
        {
            foreach (int iAction in pbFinished ? new[] { 1, 0 } : new[] { 1 })
                Services.PdgsService.Exec("Jalrevik", "INSERT INTO BprLogsActivity (UsrId, PngId, ProId, ActId, VersionId, InsId, PngInsId, LogAction, LogDate, AtrLogs) VALUES (@p0, @p1, 1, 4, 1, @p2, @p2, @p3, @p4, @p5)",
                    pszUsr, piPngId, piPngId + 1, iAction, new DateTime(2026, 3, 2, 18 - iAction, 0, 0),
                    Encoding.Unicode.GetBytes("<Attributes><Attribute><AtrId>Region</AtrId><AtrValue>North</AtrValue></Attribute></Attributes>"));
        }

        // The master's startup block runs to its end (Sys.Application initialized) on the tree, the inbox and Jalrevik for today, with no script error.
        [Fact]
        public void ThePortalsPagesOpenWithNoScriptError()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                OpenPortal(oBrowser, out szUsr);
                Assert.True(oBrowser.Wait("Sys.Application.get_isInitialized()", 10000), oBrowser.ErrorText());
                ClickPending(oBrowser);
                Assert.True(oBrowser.Wait("Sys.Application.get_isInitialized()", 10000), oBrowser.ErrorText());
                // the toolbar's "Jalrevik for today", whose startup script applies the quick filter
                oBrowser.Loading(() => oBrowser.Click("document.getElementById('ctl00_btn004')"));
                Assert.Contains("Containers/cntInboxJalrevikForToday.aspx?", (string)oBrowser.Eval("location.href"));
                Assert.True(oBrowser.Wait("Sys.Application.get_isInitialized()", 10000), oBrowser.ErrorText());
                Assert.Equal("", oBrowser.ErrorText());
            }
        }

        // A click on an inbox instance opens its preview; a double-click opens its default connector's launch page in the function frame.
        [Fact]
        public void AnInboxInstanceOpensItsPreviewOnAClickAndItsConnectorOnADoubleClick()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenInbox(oBrowser, out szUsr);
                // the inbox and the preview are in the page's UpdatePanel: their postbacks are partial
                oBrowser.Click(Row(iPngId + 1));
                Assert.True(oBrowser.Wait("document.getElementById('ctl00_cphMainView_PreviewPart_ddlConnectors').textContent.indexOf('Aprobar') >= 0", 20000), oBrowser.ErrorText());

                oBrowser.Click(Row(iPngId + 1), 2);
                Assert.True(oBrowser.Wait("document.getElementById('ctl00_cphMainView_InboxPart_iFrameShowFunction').contentWindow.location.href.indexOf('http://127.0.0.1/JalrevikConnectors/Aprobar.aspx?XMLQueryString=') == 0", 20000), oBrowser.ErrorText());
            }
        }

        // The quick filter hides the rows that do not match its boxes, with no postback, and shows them again when emptied.
        [Fact]
        public void TheInboxFilterHidesTheRowsThatDoNotMatchAndShowsThemWhenEmptied()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenInbox(oBrowser, out szUsr);
                oBrowser.Eval("window.stillThisPage = true");
                oBrowser.Click("document.getElementById('ctl00_cphMainView_InboxPart_txtInstanceID')");
                oBrowser.Type((iPngId + 3).ToString());
                oBrowser.Click("document.getElementById('ctl00_cphMainView_InboxPart_btnFilter')");
                Assert.True(oBrowser.Wait("window.stillThisPage && !(" + Shown(iPngId + 1) + ") && " + Shown(iPngId + 3), 5000), oBrowser.ErrorText());

                oBrowser.Eval("document.getElementById('ctl00_cphMainView_InboxPart_txtInstanceID').value = ''");
                oBrowser.Click("document.getElementById('ctl00_cphMainView_InboxPart_btnFilter')");
                Assert.True(oBrowser.Wait("window.stillThisPage && " + Shown(iPngId + 1) + " && " + Shown(iPngId + 3), 5000), oBrowser.ErrorText());
            }
        }

        // Enter in the page-size box refreshes the grid with that many rows a page.
        [Fact]
        public void EnterInThePageSizeBoxRefreshesTheGrid()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenInbox(oBrowser, out szUsr);
                Assert.Equal(2, Convert.ToInt32(oBrowser.Eval("document.querySelectorAll('tr[insID]').length")));
                oBrowser.Eval("document.getElementById('ctl00_cphMainView_InboxPart_nudInstancesByPage').select()");
                oBrowser.Type("1", true);
                Assert.True(oBrowser.Wait("document.querySelectorAll('tr[insID]').length == 1 && location.href.indexOf('Containers/cntInbox.aspx?') > 0", 20000), oBrowser.ErrorText());
            }
        }

        // In the text trace, the activity's expander shows its panel and the panel's button its attributes table.
        [Fact]
        public void TheTextTracesExpanderShowsTheActivitysAttributes()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenPortal(oBrowser, out szUsr);
                LogActivity(szUsr, iPngId, true);
                oBrowser.Go(TextTrace(szUsr, iPngId));
                oBrowser.Click("document.querySelector(\"img[onclick*='ShowHideObjectPlus']\")");
                oBrowser.Click("document.querySelector(\"input[onclick*='ShowHideObject(']\")");
                Assert.True(oBrowser.Wait("Array.prototype.some.call(document.querySelectorAll(\"table[id$='tblAttributes_1']\"), t => t.offsetHeight > 0 && t.textContent.indexOf('Region') >= 0)", 5000), oBrowser.ErrorText());
            }
        }

        // The preview's trace button opens the text trace in a window of its own.
        [Fact]
        public void ThePreviewsTraceButtonOpensTheTraceWindow()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenInbox(oBrowser, out szUsr);
                oBrowser.Click(Row(iPngId + 1));
                Assert.True(oBrowser.Wait("document.getElementById('ctl00_cphMainView_PreviewPart_btnTextTracePreview')", 20000), oBrowser.ErrorText());
                oBrowser.Click("document.getElementById('ctl00_cphMainView_PreviewPart_btnTextTracePreview')");
                for (int i = 0; i < 50 && !oBrowser.Windows().Exists(u => u.Contains("/DigitalGate60/Containers/cntTextTrace.aspx?XMLQueryString=")); i++)
                    System.Threading.Thread.Sleep(200);
                Assert.True(oBrowser.Windows().Exists(u => u.Contains("/DigitalGate60/Containers/cntTextTrace.aspx?XMLQueryString=")), string.Join(" ", oBrowser.Windows()) + " " + oBrowser.ErrorText());
            }
        }

        // The text trace of an instance whose first activity has started and not finished opens, with that activity.
        [Fact]
        public void TheTextTraceOfAnInstanceAtItsFirstUnfinishedActivityOpens()
        {
            string szUsr;
            using (Chromium oBrowser = new Chromium())
            {
                int iPngId = OpenPortal(oBrowser, out szUsr);
                LogActivity(szUsr, iPngId, false);
                oBrowser.Go(TextTrace(szUsr, iPngId));
                Assert.Contains("Containers/cntTextTrace.aspx?", (string)oBrowser.Eval("location.href"));
                Assert.Contains("Approve", (string)oBrowser.Eval("document.body.innerText"));
            }
        }
    }
}
