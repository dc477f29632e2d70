/*
 * Drives the user manager's pages in a headless browser against the site the UserManagerSite
 * collection fixture starts. Each page is opened with the query string Entry builds from a fixed
 * SUPERADMIN login. Tests seed rows through ProfilesPagesTests.Execute, act by clicking and
 * evaluating script, then read the database back through ProfilesPagesTests.Scalar. Stays is the
 * shared probe for client-side buttons: it marks the window, clicks, and reports whether the mark
 * survived. Pages that edit a profile need OpenProfile first, because EditProf is what places the
 * profile in the browser's session.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Enterprise.Tests.UserManager
{
    /// <summary>
    /// The user manager's pages in headless Chromium, entered with the block the login makes: their client
    /// functions (Includes/CollapsablePanels.js) and RssManager's startup script.
    /// </summary>
    [Collection("UserManagerSite")]
    public class UserManagerBrowserTests
    {
        /// <summary>
        /// Builds the entry query string for the fixed user and profile, with any further name and
        /// value pairs, such as ProfId and an id, passed on to PortalSite.Entry.
        /// </summary>
        private static string Entry(params string[] pszMore)
        {
            return Enterprise.Tests.DigitalGate.PortalSite.Entry("usmadmin", "pwd1", "NONE", "NONE", "SUPERADMIN", pszMore);
        }

        /// <summary>
        /// The fixture's address already ends in a slash, so page paths are given without a leading
        /// one.
        /// </summary>
        private static string Site(string pszPage)
        {
            return UserManagerSiteFixture.Site + pszPage;
        }

        /// <summary>A profile of the test (its definition with the languages given); EditProf puts it in the browser's session.</summary>
        private static string OpenProfile(Chromium oBrowser, string pszPrefix, string pszLanguages = "")
        {
            // Eight random upper-cased hex characters after the prefix keep each run's profile
            // apart, e.g. PBR3F9A0C1B.
            string szProfId = pszPrefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The definition is stored as UTF-16 bytes with pszLanguages placed between the
            // Languages tags; the default empty text leaves an empty Languages element.
            ProfilesPagesTests.Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription, ProfDefinition) VALUES (@p0, @p1, @p2)", szProfId, "Browser",
                Encoding.Unicode.GetBytes("<ProfDefinition><Properties><ProfId>" + szProfId + "</ProfId></Properties><Languages>" + pszLanguages
                    + "</Languages><Rights><Groups /></Rights></ProfDefinition>"));
            // After this, tab pages of the profile are opened with Entry() alone, because the
            // profile is taken from the session.
            oBrowser.Go(Site("Profiles/Profile/EditProf.aspx") + Entry("ProfId", szProfId));
            return szProfId;
        }

        /// <summary>Clicks the button (an OnClientClick answering false) and tells whether the page stayed.</summary>
        private static bool Stays(Chromium oBrowser, string pszButton)
        {
            // The flag lives on the window object, so any navigation the click causes discards it,
            // while a client handler that answers false leaves it in place.
            oBrowser.Eval("window.bStayed = true");
            oBrowser.Click(pszButton.StartsWith("document.") ? pszButton : "document.getElementById('" + pszButton + "')");
            // The pause gives a postback time to start; without it, Wait could read the old page's
            // flag and report a stay that did not happen.
            Thread.Sleep(1500);
            // True only if the flag still reads true within two seconds; on a newly loaded page
            // the expression is false because the flag is undefined.
            return oBrowser.Wait("window.bStayed === true", 2000);
        }

        private static string Ticked(Chromium oBrowser, string pszSelector)
        {
            // Reads every matching checkbox in document order as one character, '1' for ticked and
            // '0' for not, so three boxes with only the middle one ticked give "010".
            return (string)oBrowser.Eval("Array.prototype.map.call(document.querySelectorAll(\"" + pszSelector + "\"), function(b){ return b.checked ? '1' : '0'; }).join('')");
        }

        [Fact]
        public void Check_all_Uncheck_all_and_Reverse_tick_the_rights_tab_and_Org_UO_tab_boxes_and_OK_stores_the_ticked_ones()
        {
            // The catalogue is saved first and restored in the finally block, so what this test's
            // saves change in it is put back even when an assertion fails.
            string szBefore = ProfilesPagesTests.Catalogue();
            using (Chromium oBrowser = new Chromium())
                try
                {
                    // The rights tab: every product right ticked, ADSI unticked by hand, then reversed: ADSI alone.
                    string szProfId = OpenProfile(oBrowser, "PBR");
                    oBrowser.Go(Site("Profiles/Profile/ProfRights/ProfRights.aspx") + Entry());
                    const string szRights = "input[name$='chkJalrevikRights']";
                    // Finds the checkbox whose table row has ADSI in its first cell, climbing
                    // three parents from the box to reach the row.
                    const string szAdsi = "Array.prototype.filter.call(document.querySelectorAll(\"" + szRights + "\"), function(b){ return b.parentNode.parentNode.parentNode.cells[0].textContent.trim() == 'ADSI'; })[0]";
                    Assert.True(Stays(oBrowser, "btnUnCheckAllPR"));
                    string szNone = Ticked(oBrowser, szRights);
                    // Requiring at least two zeros makes a tab with fewer than two rights fail
                    // here instead of passing the later checks trivially.
                    Assert.Matches("^0{2,}$", szNone);
                    Assert.True(Stays(oBrowser, "btnCheckAllPR"));
                    // Check all must tick exactly the boxes Uncheck all cleared, so the expected
                    // string is the unticked one with each 0 turned to 1.
                    Assert.Equal(szNone.Replace('0', '1'), Ticked(oBrowser, szRights));
                    oBrowser.Click(szAdsi);
                    Assert.True(Stays(oBrowser, "btnReversePR"));
                    // With every box ticked, unticking ADSI by hand and then reversing leaves ADSI
                    // as the only ticked box.
                    Assert.Equal(1, Ticked(oBrowser, szRights).Count(c => c == '1'));
                    Assert.Equal(true, oBrowser.Eval(szAdsi + ".checked"));
                    // The captions of all rights the tab shows, used below to ignore stored items
                    // the page never displayed.
                    object[] aItems = (object[])oBrowser.Eval("Array.prototype.map.call(document.querySelectorAll(\"" + szRights + "\"), function(b){ return b.parentNode.parentNode.parentNode.cells[0].textContent.trim(); })");
                    // Loading waits for the postback the click starts, so the query below sees
                    // what OK stored.
                    oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnOk1')"));
                    string szStored = (string)ProfilesPagesTests.Scalar("SELECT string_agg(ItemId, ',' ORDER BY ItemId) FROM UsrPrfRgtItems WHERE PrfId = @p0 AND ItemDefValue = '1'", szProfId);
                    // Only stored items that the tab also listed are compared, and among them ADSI
                    // must be the only one stored with the value '1'.
                    Assert.Equal(new[] { "ADSI" }, szStored.Split(',').Where(i => aItems.Contains(i)).ToArray());

                    // The Org/UO tab, filtered on the test's organization: its unassigned unit B ticked, then stored.
                    string szTag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
                    szProfId = OpenProfile(oBrowser, "PBU");
                    // Seeds one organization holding units A and B and assigns only A to the
                    // profile, leaving B as the single unassigned pair the filtered grid should
                    // list.
                    ProfilesPagesTests.Execute("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@p0, 'Org')", "OB" + szTag);
                    ProfilesPagesTests.Execute("INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES (@p0, 'Unit A'), (@p1, 'Unit B')", "UA" + szTag, "UB" + szTag);
                    ProfilesPagesTests.Execute("INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@p0, @p1), (@p0, @p2)", "OB" + szTag, "UA" + szTag, "UB" + szTag);
                    ProfilesPagesTests.Execute("INSERT INTO UsrOrgUoProf (OrgId, UoId, ProfId, OrgDefault, Activo) VALUES (@p0, @p1, @p2, 1, true)", "OB" + szTag, "UA" + szTag, szProfId);
                    oBrowser.Go(Site("Profiles/Profile/AssignedUos/AssignedUos.aspx") + Entry());
                    // The filter text is set directly in the field and then applied with a
                    // postback.
                    oBrowser.Eval("document.getElementById('txtOrgIdUnAssigned').value = 'OB" + szTag + "'");
                    oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnAplicarFiltroUnAssigned')"));
                    string szUnAssigned = "#gridUnAssignedOrg input[type=checkbox][orgIdUoId]";
                    // Each unassigned checkbox carries its organization and unit in an orgIdUoId
                    // attribute; the joined list must be B's pair alone.
                    Assert.Equal("OB" + szTag + "-UB" + szTag, oBrowser.Eval("Array.prototype.map.call(document.querySelectorAll('" + szUnAssigned + "'), function(b){ return b.getAttribute('orgIdUoId'); }).join()"));
                    // With a single box every result is one character: check all gives "1",
                    // uncheck all "0", and reverse turns that "0" back into "1".
                    Assert.True(Stays(oBrowser, "btnCheckAllUosUnAsg"));
                    Assert.Equal("1", Ticked(oBrowser, szUnAssigned));
                    Assert.True(Stays(oBrowser, "btnUnCheckAllUosUnAsg"));
                    Assert.Equal("0", Ticked(oBrowser, szUnAssigned));
                    Assert.True(Stays(oBrowser, "btnReverseUosUnAsg"));
                    Assert.Equal("1", Ticked(oBrowser, szUnAssigned));
                    // OK stores the pairs, then the page stops at the licence file (SRV4500.bin).
                    oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnOk1')"));
                    // Both units end up stored and active for the profile, A from the seed and B
                    // from OK, listed as UoId:True in unit order.
                    Assert.Equal("UA" + szTag + ":True,UB" + szTag + ":True", ProfilesPagesTests.Scalar("SELECT string_agg(UoId || ':' || CASE WHEN Activo THEN 'True' ELSE 'False' END, ',' ORDER BY UoId) FROM UsrOrgUoProf WHERE ProfId = @p0", szProfId));
                }
                finally { ProfilesPagesTests.PutCatalogueBack(szBefore); }
        }

        [Fact]
        public void Delete_of_a_profile_asks_the_pages_question_Cancel_keeps_it_and_OK_deletes_it()
        {
            using (Chromium oBrowser = new Chromium())
            {
                // PBD plus eight random characters keeps this profile apart from every other
                // run's.
                string szProfId = "PBD" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
                // Activo is not given here; the check below expects it to read true before the
                // delete.
                ProfilesPagesTests.Execute("INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES (@p0, 'Deleted')", szProfId);
                oBrowser.Go(Site("Profiles/Profiles.aspx") + Entry());
                oBrowser.Eval("document.getElementById('txtProfId').value = '" + szProfId + "'");
                oBrowser.Loading(() => oBrowser.Click("document.getElementById('btnAplicarFiltro')"));
                const string szDelete = "document.querySelector(\"input[name$='btnDeleteProf']\")";

                // Declining the confirm makes the delete button's client handler answer false, so
                // the page must stay and the profile remain active.
                oBrowser.AcceptDialogs = false;
                Assert.True(Stays(oBrowser, szDelete));
                // Dialogs records the text of each dialog the page raised.
                Assert.Equal(new[] { "Do you want to delete the profile?" }, oBrowser.Dialogs);
                Assert.Equal(true, ProfilesPagesTests.Scalar("SELECT Activo FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));

                oBrowser.AcceptDialogs = true;
                oBrowser.Loading(() => oBrowser.Click(szDelete));
                // After accepting, two dialogs are recorded, and Activo reads false, so a delete
                // deactivates the row and keeps it.
                Assert.Equal(2, oBrowser.Dialogs.Count);
                Assert.Equal(false, ProfilesPagesTests.Scalar("SELECT Activo FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));
            }
        }

        [Fact]
        public void AddUo_with_an_empty_id_shows_the_pages_text_and_does_not_post()
        {
            using (Chromium oBrowser = new Chromium())
            {
                oBrowser.Go(Site("OperationalUnits/OperationalUnit/AddUo.aspx") + Entry());

                // Pressing OK with the id box left empty must raise the page's own alert and not
                // post.
                Assert.True(Stays(oBrowser, "document.getElementById('btnOk')"));
                Assert.Equal(new[] { "Enter the operational unit id." }, oBrowser.Dialogs);
            }
        }

        [Fact]
        public void The_profiles_languages_tab_refuses_OK_with_no_default_language()
        {
            using (Chromium oBrowser = new Chromium())
            {
                // The profile's only language has Default set to 0, so the tab opens with no
                // default language.
                string szProfId = OpenProfile(oBrowser, "PBL", "<Language><Description>English</Description><Default>0</Default></Language>");
                oBrowser.Go(Site("Profiles/Profile/ProfLanguages/ProfLanguages.aspx") + Entry());
                // The stored definition is read before OK, as UTF-16 text, so it can be compared
                // with what is stored afterwards.
                string szStored = Encoding.Unicode.GetString((byte[])ProfilesPagesTests.Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId));

                Assert.True(Stays(oBrowser, "document.getElementById('btnOk')"));
                Assert.Equal(new[] { "Please select a default language" }, oBrowser.Dialogs);
                // An unchanged definition shows that the refused OK wrote nothing.
                Assert.Equal(szStored, Encoding.Unicode.GetString((byte[])ProfilesPagesTests.Scalar("SELECT ProfDefinition FROM UsrProfDefinition WHERE ProfId = @p0", szProfId)));
            }
        }

        [Fact]
        public void No_page_shows_a_script_error()
        {
            // The entry query string is built once and reused for every session page.
            string szQuery = Entry();
            using (Chromium oBrowser = new Chromium())
                foreach (string szPage in UserManagerSiteTests.SessionPages)
                {
                    oBrowser.Go(Site(szPage) + szQuery);
                    // The assertion message names the page and its script errors, so a failure
                    // shows where it happened.
                    Assert.True(oBrowser.Errors.Count == 0, szPage + ": " + oBrowser.ErrorText());
                }
        }
    }
}
