/*
 * Seeds PostgreSQL so that one user has three organizations, each with a different profile. It
 * builds a temporary ASP.NET site from the test's assemblies and the portal's Web.config, and
 * makes sure something listens on port 8059, starting the PDGS service with mono-service only if
 * nothing does. A PageRunner hosted in that site runs OrganizationFilterPage, which fills the
 * part's private fields by reflection, invokes its filter handler and returns the values of the
 * tree's top-level nodes. Dispose removes the seeded rows and the site.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.WebControls;
using Enterprise.Tests.UserManager;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Jalrevik.DigitalGate.Web.UI.WebParts;
using Xunit;

namespace Enterprise.Tests.DigitalGate
{
    /// <summary>
    /// 078 organizationPart, the portal's organization picker: the filter button lists the user's
    /// organizations (PDGS UserGetAllOrgUoProf, the service started as the README starts it) whose
    /// profiles match the profile filter. The part runs in an ASP.NET domain over the portal's Web.config.
    /// </summary>
    public class OrganizationPartTests : IDisposable
    {
        /// <summary>
        /// The seeded rows carry this id and Dispose deletes by it. OrganizationFilterPage puts the
        /// same literal in its Query.
        /// </summary>
        private const string User = "h32-orgpart";
        /// <summary>
        /// xUnit creates a new instance for each test, so each run gets its own site directory.
        /// </summary>
        private readonly string site = Path.Combine(Path.GetTempPath(), "jalrevik-orgpart-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Deletes by the same ids and prefixes the test inserts, and runs even when the test
            // fails.
            Postgres.Run("jalrevik", "DELETE FROM UsrOrgUoProfUsers WHERE UsrId = '" + User + "'; DELETE FROM UsrOrgDefinition WHERE OrgId LIKE 'H32ORG%';"
                + " DELETE FROM UsrUoDefinition WHERE UoId = 'H32UO'; DELETE FROM UsrProfDefinition WHERE ProfId LIKE 'H32%';");
            // Errors while deleting the site are swallowed, so cleanup cannot fail the test.
            try { Directory.Delete(site, true); } catch { }
        }

        private static bool PdgsListens()
        {
            // True as soon as a TCP connection to 8059 is accepted. The connection is closed at
            // once.
            try { using (new TcpClient("127.0.0.1", 8059)) return true; } catch (SocketException) { return false; }
        }

        [Fact]
        public void TheProfileFilterListsOnlyTheOrganizationsWithAMatchingProfile()
        {
            // ON CONFLICT DO NOTHING lets rows left by an interrupted run stay in place instead of
            // failing the insert.
            Postgres.Run("jalrevik", "INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES ('H32ORG1', 'Compras'), ('H32ORG2', 'Ventas'), ('H32ORG3', 'Finanzas') ON CONFLICT DO NOTHING;"
                + " INSERT INTO UsrUoDefinition (UoId, UoDescription) VALUES ('H32UO', 'Central') ON CONFLICT DO NOTHING;"
                + " INSERT INTO UsrProfDefinition (ProfId, ProfDescription) VALUES ('H32ANALISTA', 'Analista'), ('H32GERENTE', 'Gerente'), ('H32CAJERO', 'Cajero') ON CONFLICT DO NOTHING;"
                + " INSERT INTO UsrOrgUoProfUsers (OrgId, UoId, ProfId, UsrId) VALUES ('H32ORG1', 'H32UO', 'H32ANALISTA', '" + User + "'),"
                + " ('H32ORG2', 'H32UO', 'H32GERENTE', '" + User + "'), ('H32ORG3', 'H32UO', 'H32CAJERO', '" + User + "') ON CONFLICT DO NOTHING;");

            // Goes five directories up from the build output to the folder holding the 078 and 059
            // projects.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            // The site's bin gets every assembly beside the tests, so the hosted domain can load
            // PageRunner, the page and the part.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(site, "bin", Path.GetFileName(file)));
            File.Copy(Path.Combine(root, "078_JalrevikDigitalGateWebUI/src/Web.config"), Path.Combine(site, "Web.config"));

            Process service = null;
            string lockFile = "/tmp/pdgs-test-" + Guid.NewGuid() + ".lock";
            // When a service already listens, service stays null, and the finally block leaves
            // that service running.
            if (!PdgsListens())
            {
                // With --no-daemon the service stays the started process, so Kill ends it. The
                // unique lock file is deleted along with it.
                var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + Path.Combine(root, "059_JALREVIKBPMSuiteServicesTalraNor/bin/Debug/net48")
                    + " JALREVIK.BPMSuite.Services.TalraNor.exe") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                start.EnvironmentVariables["MONO_MESSAGING_PROVIDER"] = "rabbitmq";
                service = Process.Start(start);
            }
            string listed;
            try
            {
                // Waits at most 60 × 250 ms = 15 s. If the port never opens, the run goes ahead
                // anyway and the failure shows up in the result.
                for (int i = 0; i < 60 && !PdgsListens(); i++)
                    Thread.Sleep(250);
                // The physical path gets a trailing separator because the site root is expected to
                // end with one.
                var runner = (PageRunner)ApplicationHost.CreateApplicationHost(typeof(PageRunner), "/DigitalGate60", site + Path.DirectorySeparatorChar);
                listed = runner.Run(typeof(OrganizationFilterPage), "default.aspx", "");
            }
            finally
            {
                if (service != null) { service.Kill(); File.Delete(lockFile); }
            }
            // Only H32ORG2 is expected because its profile, H32GERENTE, is the one the "GERENTE"
            // filter matches.
            Assert.Equal("H32ORG2", listed);
        }
    }

    /// <summary>
    /// The page the part sits on: it gives the part the controls its markup declares and the session's
    /// Query, types "GERENTE" in the profile filter and clicks the filter button.
    /// </summary>
    public class OrganizationFilterPage : Page, IProbePage
    {
        /// <summary>
        /// Holds the comma-joined node values, or the exception text on failure, so a failed
        /// assertion shows the error.
        /// </summary>
        public string Result { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // The part is never added to the page's controls. It only gets Page set, which is
                // enough for the handler here.
                var part = new organizationPart();
                part.Page = this;
                var tree = new TreeView();
                // Field names must match the part's private fields. Otherwise GetField returns
                // null and Set throws.
                Set(part, "txtOrganization", new TextBox());
                Set(part, "txtOperationalUnit", new TextBox());
                Set(part, "txtProfile", new TextBox { Text = "GERENTE" });
                Set(part, "tvwOrgUoProfiles", tree);
                // UserID is the same user the test seeded. The empty ids leave organization, unit
                // and profile unfixed.
                Set(part, "m_oQuery", new Query { UserID = "h32-orgpart", OrganizationID = "", OperationalUnitID = "", ProfileID = "" });
                // The click handler is invoked directly, with a null sender and null event args.
                typeof(organizationPart).GetMethod("btnFilter_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(part, new object[] { null, null });
                // Only top-level nodes are read, so child units or profiles under an organization
                // do not appear in the result.
                Result = string.Join(",", tree.Nodes.Cast<TreeNode>().Select(n => n.Value));
            }
            catch (Exception ex)
            {
                // Invoke wraps anything the handler throws in a TargetInvocationException, so the
                // inner exception is reported when there is one.
                Result = (ex.InnerException ?? ex).ToString();
            }
        }

        private static void Set(object part, string field, object value)
        {
            typeof(organizationPart).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(part, value);
        }
    }
}
