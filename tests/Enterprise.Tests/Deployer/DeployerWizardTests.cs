/*
 * Runs the deploy engine end to end against running services. Each test builds a package in a temp
 * folder and runs AutoDeploy one step at a time through ConfiguredDomain.Call. The call uses the
 * deploy tool's configuration file, and the current directory is set to the package's Deploy Tool
 * folder. The tests then check the target folder, the IIS application host file, the database and
 * the package's process file. One test instead drives the form itself, with a bash script under a
 * virtual X display. The collection attribute groups these tests with those sharing the
 * DesignerHosts fixture, which has the services started before they run.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Deployer.BE;
using Enterprise.Tests.Forms;
using Jalrevik.Forms.Utils.Encrypter;
using Newtonsoft.Json.Linq;
using Xunit;
using DeployEngine = Deployer.BC.Engine;

namespace Enterprise.Tests.Deployer
{
    /// <summary>
    /// 025's jobs through 015's Engine as frmDeployer calls it, with 025's configuration file, from
    /// a package's "Deploy Tool" folder (the package is made here): the site setup.sh seeds, the
    /// organizations of the SOAP port, and AutoDeploy one checked step at a time into a target folder,
    /// the IIS stand-in's file, database BpRepository, the SOAP port and the designer service 047; and
    /// frmDeployer itself, from its README line under a virtual display.
    /// </summary>
    [Collection("Designer hosts")]
    public class DeployerWizardTests : IDisposable
    {
        /// <summary>
        /// The deploy tool's application config, found from the repository root; Deploy hands it to
        /// ConfiguredDomain.Call and Package copies the template that sits beside it.
        /// </summary>
        private static readonly string Config = Path.Combine(DesignerHosts.Root, "025_DeployerUI/bin/Debug/net48/Deployer.UI.exe.config");
        /// <summary>
        /// Deploy prefixes an OLE DB Provider key to this string, and the form test types it into
        /// the first data link dialog.
        /// </summary>
        private const string CnnString = "Data Source=127.0.0.1;Initial Catalog=BpRepository;User ID=sa;Password=sa;";
        private readonly string root = Path.Combine(Path.GetTempPath(), "jalrevik-package-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Unique per test, this text names the virtual directory, the app pool and the scratch
        /// table, so cleanup can find and remove just this test's entries by searching for it.
        /// </summary>
        private readonly string app = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private string Target { get { return Path.Combine(root, "Target"); } }

        public void Dispose()
        {
            // Guarded because a test that never calls Package or Write leaves no folder behind.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        // frmDeployer.btnDeploy_Click's definition, with the steps checked; the summary comes back as text.
        private static string Deploy(string[] a)
        {
            // The inputs arrive as one string array for ConfiguredDomain.Call: tool folder, target
            // folder, virtual directory name and a space-separated list of step words; each Steps
            // flag is a substring test on the last, so "connectors sync" turns on only
            // CreacionConectores and SincronizacionProceso.
            DefinitionBE definition = new DefinitionBE
            {
                DataBase = new DataBase { ConnectionStringDecrypted = "Provider=SQLOLEDB.1;" + CnnString, ConnectionStringDecryptedWithElevatedPrivilegesForDeploy = "Provider=SQLOLEDB.1;" + CnnString },
                WebSite = new WebSite { TargetFolderPath = a[1], ExistingWebSiteName = "Default Web Site", Host = "http://forms01", NewVirtualDirectoryName = a[2] },
                Jalrevik = new global::Deployer.BE.Jalrevik { ServerName = "127.0.0.1", SyncUserId = "sync", SyncUserPassword = "sync", ExistingOrgId = "Org1", ExistingUoId = "Norte", ExistingOrgDescription = "Ventas" },
                PWA = new PWA { ShortName = "Compras" },
                Steps = new Steps
                {
                    CopiarArchivosEnDestino = a[3].Contains("copy"), ActualizacionWebConfig = a[3].Contains("config"), CreacionAplicacionWeb = a[3].Contains("app"),
                    EjecucionScriptsBaseDeDatos = a[3].Contains("scripts"), CreacionConectores = a[3].Contains("connectors"), SincronizacionProceso = a[3].Contains("sync")
                }
            };
            // The engine runs with the Deploy Tool folder as its current directory; the finally
            // block restores the previous one so later code resolves relative paths as before.
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = a[0];
            try
            {
                SummaryBE s = DeployEngine.AutoDeploy(definition);
                // Twelve fields joined by '|', a status then a message for each step in the order
                // copy, config, web application, scripts, connectors, sync; Done builds text of
                // the same shape.
                return string.Join("|", s.CopyFilesToTargetPathStatus, s.CopyFilesToTargetPathMessage, s.WebConfigStatus, s.WebConfigMessage, s.CreateWebSiteStatus, s.CreateWebSiteMessage,
                    s.RunDataBaseScriptStatus, s.RunDataBaseScriptMessage, s.CreateConnectorsStatus, s.CreateConnectorsMessage, s.SyncProcessStatus, s.SyncProcessMessage);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        private string Deploy(string steps)
        {
            // The summary crosses back as the joined string built by the static Deploy.
            return ConfiguredDomain.Call(a => Deploy(a), new[] { Path.Combine(root, "Deploy Tool"), Target, app, steps }, Config);
        }

        private void Write(string path, string text)
        {
            // Parent folders are created first, since File.WriteAllText does not create them.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
            File.WriteAllText(Path.Combine(root, path), text);
        }

        // The package 080 generates, with the deploy tool (025's build output) in its "Deploy Tool" folder.
        private void Package(string processFile)
        {
            // The one real file is the node template from the tool's build output; the rest is
            // written inline with just the content the assertions read.
            Write("Deploy Tool/BPFunctionNodeTemplate.xml", File.ReadAllText(Path.Combine(Path.GetDirectoryName(Config), "BPFunctionNodeTemplate.xml")));
            // Two connectors for activity 1, a web page and a mobile entry whose page is 12; the
            // sync test expects a web node then a mobile node, the mobile Url kept as 12 and the
            // web one prefixed with the site address.
            Write("Deploy Tool/Connectors.json", "[{\"ActivityId\":1,\"ConnectorDescription\":\"Alta de solicitud\",\"ConnectorPage\":\"Alta.aspx\",\"IsMobile\":false}," +
                "{\"ActivityId\":1,\"ConnectorDescription\":\"Alta móvil\",\"ConnectorPage\":\"12\",\"IsMobile\":true}]");
            // The connection string and key are empty and the endpoint holds a bracketed token;
            // the config step must fill both and replace the token, as the copy test checks.
            Write("PublishAPI/Web.config", "<configuration><connectionStrings><add name=\"ConnectionStringKey\" connectionString=\"\" /></connectionStrings>" +
                "<appSettings><add key=\"CnnKeyEncripted\" value=\"\" /></appSettings><system.serviceModel><client>" +
                "<endpoint address=\"[JalrevikSoapPortUrl]/BPDSync/Jalrevik2001BP.ASP\" /></client></system.serviceModel></configuration>");
            Write("PublishAPI/bin/Forms.Api.dll", "api");
            // The web publish folder also carries PrecompiledApp.config and App_global.asax.dll,
            // which the copy test expects to be left out of the target.
            Write("Publish/Web.config", "<configuration><appSettings><add key=\"APIUrl\" value=\"\" /></appSettings></configuration>");
            Write("Publish/PrecompiledApp.config", "<precompiledApp />");
            Write("Publish/bin/App_global.asax.dll", "web");
            Write("PublishPWA/Web.config", "<configuration><appSettings><add key=\"ApiUrl\" value=\"\" /><add key=\"PngId\" value=\"0\" /><add key=\"VersionId\" value=\"0\" /></appSettings></configuration>");
            Write("PublishPWA/manifest.json", "{ \"short_name\": \"Jalrevik\", \"name\": \"Jalrevik Forms\" }");
            Write("PublishPWA/bin/Forms.Pwa.dll", "pwa");
            // Adjuntos.sql creates this test's scratch table and FullScript.sql fills it; each
            // batch ends with GO.
            Write("BackEnd/SP/Adjuntos.sql", "CREATE TABLE Adj_" + app + " (AdjId int NOT NULL, Nombre varchar(100))\nGO\n");
            Write("BackEnd/SP/FullScript.sql", "INSERT INTO Adj_" + app + " (AdjId, Nombre) VALUES (1, 'Solicitud')\nGO\n");
            // The description holds the @Org-Id token; with organization Org1 and description
            // Ventas the synced description becomes "Solicitudes Org1-Ventas". The menu item with
            // ActId 1 and empty Functions is where the connector nodes are added.
            string scheme = "<BPDefinition><JalrevikBPEngine><BusinessProcess><Properties><Description><Languages><Language><LanguageId>Spanish</LanguageId><Default>1</Default>" +
                "<Description>Solicitudes @Org-Id</Description></Language></Languages></Description><Synchronize /></Properties>" +
                "<Profiles><Profile><PrfId>1</PrfId></Profile></Profiles><MenuItems><MenuItem><BusinessProcessProperties><ActId>1</ActId>" +
                "<Functions /></BusinessProcessProperties></MenuItem></MenuItems></BusinessProcess></JalrevikBPEngine></BPDefinition>";
            // A .pbp file holds the scheme itself; any other name gets a BPMNProcess wrapper
            // instead.
            if (processFile.EndsWith(".pbp"))
                Write("Process/" + processFile, scheme);
            else
            {
                // The wrapper carries the scheme and the rules-state text 7^2 as attributes, and a
                // .diagram file is written beside it; the BPMN sync test reads the text back as
                // rule 7 in state 2.
                Write("Process/" + processFile, new XElement("BPMNProcess", new XAttribute("pBPScheme", scheme), new XAttribute("bRulesStates", "7^2")).ToString());
                Write("Process/" + processFile + ".diagram", "<Diagram />");
            }
        }

        // The summary's text with the given steps' status true and no messages.
        private static string Done(params int[] steps)
        {
            // Twelve slots, statuses at even indexes: Done(8, 10) gives "||||||||True||True|",
            // with connectors and sync true and every other slot empty.
            return string.Join("|", Enumerable.Range(0, 12).Select(i => steps.Contains(i) ? "True" : ""));
        }

        private static XmlDocument Xml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private string Setting(string folder, string key)
        {
            // Reads the value of the keyed add element in a target subfolder's Web.config; a
            // missing key makes .Value throw NullReferenceException.
            return Xml(Path.Combine(Target, folder, "Web.config")).SelectSingleNode("//appSettings/add[@key='" + key + "']/@value").Value;
        }

        // frmDeployer as a user fills it (tabs chosen with the arrow keys): both "..." through the Data Link
        // dialog, the target through the folder dialog (its Desktop holding just the target), host and virtual
        // directory, the organizations of the sync user (the first row picked), Deploy with every step, its two
        // questions answered Yes, then the scripts step's icon; the boxes seen go to boxes.txt.
        private const string Answer = @"cd ""$1"" && mono Deployer.UI.exe &
p=$!
win() { for i in $(seq 120); do w=$(xdotool search --onlyvisible --name ""$1"" 2>/dev/null | head -1); [ -n ""$w"" ] && { echo $w; return; }; sleep 0.5; done; }
click() { xdotool mousemove --window $1 ${2:-10} ${3:-10} click 1; sleep 1; }
tab() { click $f 46 24; for i in $(seq $1); do xdotool key Right; sleep 0.3; done; sleep 0.5; }
dots() { for w in $(xdotool search --onlyvisible --name '^\.\.\.$'); do echo $(xwininfo -id $w | awk '/Absolute upper-left Y/ {print $4}') $w; done | sort -n | sed -n ""$1p"" | cut -d' ' -f2; }
f=$(win '^Jalrevik Forms Implementador$')
tab 1
click $(dots 1); win '^Propiedades de v' > /dev/null; xdotool type --delay 20 ""$2""; xdotool key Return; sleep 1
click $(dots 2); win '^Propiedades de v' > /dev/null; xdotool key Return; sleep 1
tab 2
click $(dots 1); click $(win '^Browse For Folder$') 60 70; xdotool key End; click $(win '^OK$')
click $(win '^http://\[PublicServerName\]$'); xdotool key End shift+Home; xdotool type --delay 20 http://forms01
click $(win '^Sitio Web$') 200 419; xdotool type --delay 20 ""$3""
tab 3
t=$(win '^Jalrevik$')
click $t 187 183; xdotool type --delay 20 127.0.0.1; click $t 187 264; xdotool type sync; click $t 187 345; xdotool type sync
click $(win '^Obtener organizaciones$'); sleep 3; click $t 250 467
tab 5
click $(win '^Implementar Proceso$'); click $(win '^Yes$'); click $(win '^Yes$')
click $(win '^OK$'); echo deploy > ""$4""
click $(win '^Deploy$') 614 330; win '^Detalle del error$' >> ""$4""
kill $p
";

        [Fact]
        public void TheFormDeploysWhatItsDialogsAndTabsAreGiven()
        {
            // FullScript.sql is rewritten to insert into Adj_Otra instead of this test's table, so
            // the error detail window is expected and the scratch table stays empty.
            Package("Solicitudes.pbp");
            Write("BackEnd/SP/FullScript.sql", "INSERT INTO Adj_Otra (AdjId) VALUES (1)\nGO\n");
            // The form runs from the package, so the tool's whole build output is copied into
            // Deploy Tool, overwriting the template Package wrote.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Config)))
                File.Copy(file, Path.Combine(root, "Deploy Tool", Path.GetFileName(file)), true);
            // The target sits under the test's own Desktop folder, where the script's folder
            // dialog picks it; the synced description at the end must name this org id, the one
            // the script's first-row click selects.
            string target = Path.Combine(root, "Desktop/Target"), orgId = "000" + app;
            Directory.CreateDirectory(target);
            Write("answer-025.sh", Answer);
            // Seeds an organization with one operational unit in the second database the call
            // names, so the form's organization list has a row to pick.
            DesignerHosts.Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@Id, 'Ventas'); INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@Id, 'Norte')", orgId, "Jalrevik");
            // APPHOST_CONFIG can override the IIS host file path; the finally block edits the same
            // file.
            string apphost = Environment.GetEnvironmentVariable("APPHOST_CONFIG") ?? "/etc/jalrevik/applicationHost.config";
            // setsid makes the run lead its own process group and xvfb-run -a gives it a free
            // display; the script receives the tool folder, the connection string typed in the
            // first dialog, the virtual directory name and the output file.
            ProcessStartInfo info = new ProcessStartInfo("setsid", "xvfb-run -a bash answer-025.sh \"" + Path.Combine(root, "Deploy Tool") + "\" \"" + CnnString + "\" " + app + " boxes.txt")
            { UseShellExecute = false, WorkingDirectory = root };
            // XDG_DESKTOP_DIR points the folder dialog's Desktop at the test's folder, which holds
            // only the target.
            info.EnvironmentVariables["XDG_DESKTOP_DIR"] = Path.Combine(root, "Desktop");
            try
            {
                // Waits up to 150 seconds; on timeout, the negative id sends TERM to the whole
                // group started by setsid, and the assertions then run on whatever was written.
                using (Process process = Process.Start(info))
                    if (!process.WaitForExit(150000))
                        using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM -- -" + process.Id) { UseShellExecute = false }))
                            kill.WaitForExit();

                string[] boxes = File.ReadAllLines(Path.Combine(root, "boxes.txt"));
                // The two lines are the "deploy" marker echoed after OK and the error window id,
                // which the script's win function prints only if the window shows within its 120
                // tries half a second apart.
                Assert.Equal(2, boxes.Length);
                XmlDocument api = Xml(Path.Combine(target, "api/Web.config"));
                // The passphrase is stored encrypted in CnnKeyEncripted and decrypts the
                // connection string; EquivalentTo compares key/value pairs, so key order and
                // spacing do not matter.
                Assert.True(new DbConnectionStringBuilder { ConnectionString = CnnString }.EquivalentTo(new DbConnectionStringBuilder { ConnectionString = CnnStringProvider.GetDecryptedCnnString(
                    api.SelectSingleNode("//connectionStrings/add/@connectionString").Value, CnnStringProvider.DecryptString(api.SelectSingleNode("//appSettings/add[@key='CnnKeyEncripted']/@value").Value)) }));
                Assert.Equal("http://forms01/" + app + "/api/", Xml(Path.Combine(target, "web/Web.config")).SelectSingleNode("//appSettings/add[@key='APIUrl']/@value").Value);
                Assert.Contains("/" + app + "/pwa", File.ReadAllText(apphost));
                // The count runs before the DROP in the same batch, so ExecuteScalar returns it
                // and the table is removed too.
                Assert.Equal(0, Convert.ToInt32(DesignerHosts.Scalar("SELECT count(*) FROM Adj_" + app + " WHERE AdjId = @Id; DROP TABLE Adj_" + app, 1)));
                int pngId = int.Parse(Xml(Path.Combine(target, "pwa/Web.config")).SelectSingleNode("//appSettings/add[@key='PngId']/@value").Value);
                Assert.Equal("Solicitudes " + orgId + "-Ventas", DesignerHosts.Scalar("SELECT PngDescription FROM BPD_BusinessProcess WHERE PngId = @Id", pngId));
            }
            finally
            {
                // Removes the seeded organization and, below, every host file element whose path
                // or name contains the app text, even if an assertion failed.
                DesignerHosts.Scalar("DELETE FROM UsrOrgUos WHERE OrgId = @Id; DELETE FROM UsrOrgDefinition WHERE OrgId = @Id", orgId, "Jalrevik");
                XDocument doc = XDocument.Load(apphost);
                // The path attribute is checked first, then name, so applications, virtual
                // directories and the app pool named after app all match.
                doc.Descendants().Where(e => ((string)e.Attribute("path") ?? (string)e.Attribute("name") ?? "").Contains(app)).Remove();
                doc.Save(apphost);
            }
        }

        [Fact]
        public void TheSeededSiteIsListedAndTheSyncUserGetsTheOrganizations()
        {
            string orgId = "PR" + app;
            DesignerHosts.Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@Id, 'Ventas'); INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@Id, 'Norte')", orgId, "Jalrevik");
            try
            {
                Assert.Contains("Default Web Site", DeployEngine.GetWebSitesExisting());
                // The organization lookup runs through ConfiguredDomain.Call with the tool's
                // config file, and its result comes back joined as OrgId/UoId/OrgDescription
                // entries.
                string found = ConfiguredDomain.Call(o => string.Join(";", DeployEngine.GetJalrevikOrganizations("127.0.0.1", "sync", "sync").Select(x => x.OrgId + "/" + x.UoId + "/" + x.OrgDescription)), orgId, Config);
                Assert.Contains(orgId + "/Norte/Ventas", found.Split(';'));
            }
            finally
            {
                DesignerHosts.Scalar("DELETE FROM UsrOrgUos WHERE OrgId = @Id; DELETE FROM UsrOrgDefinition WHERE OrgId = @Id", orgId, "Jalrevik");
            }
        }

        [Fact]
        public void TheFilesAreCopiedAndTheirSettingsRewrittenForTheTarget()
        {
            Package("Solicitudes.pbp");
            // The copy alone sets only status 0; the config step then works on the copied files
            // and sets only status 2.
            Assert.Equal(Done(0), Deploy("copy"));
            Assert.Equal(Done(2), Deploy("config"));

            Assert.True(File.Exists(Path.Combine(Target, "api/bin/Forms.Api.dll")));
            Assert.True(File.Exists(Path.Combine(Target, "pwa/bin/Forms.Pwa.dll")));
            // The web copy must leave out the precompiled app marker and App_global.asax.dll.
            Assert.False(File.Exists(Path.Combine(Target, "web/PrecompiledApp.config")));
            Assert.False(File.Exists(Path.Combine(Target, "web/bin/App_global.asax.dll")));
            XmlDocument api = Xml(Path.Combine(Target, "api/Web.config"));
            // Comparing the decrypted string with CnnString shows that the Provider key the
            // definition carried was removed.
            string passPhrase = CnnStringProvider.DecryptString(Setting("api", "CnnKeyEncripted"));
            Assert.True(new DbConnectionStringBuilder { ConnectionString = CnnString }.EquivalentTo(new DbConnectionStringBuilder
            {
                ConnectionString = CnnStringProvider.GetDecryptedCnnString(api.SelectSingleNode("//connectionStrings/add/@connectionString").Value, passPhrase)
            }));
            // The endpoint token is replaced by the SOAP port address derived from the
            // definition's server name.
            Assert.Equal("http://127.0.0.1/pectrasoapport/BPDSync/Jalrevik2001BP.ASP", api.SelectSingleNode("//endpoint/@address").Value);
            // Both URLs join host, virtual directory and api; the web one ends in a slash and the
            // PWA one does not.
            Assert.Equal("http://forms01/" + app + "/api/", Setting("web", "APIUrl"));
            Assert.Equal("http://forms01/" + app + "/api", Setting("pwa", "ApiUrl"));
            Assert.Equal("Compras", (string)JObject.Parse(File.ReadAllText(Path.Combine(Target, "pwa/manifest.json")))["short_name"]);
        }

        [Fact]
        public void TheWebApplicationsAreAddedToTheSiteOnTheirPool()
        {
            Package("Solicitudes.pbp");
            // The three target folders are created empty, with no copy step run first.
            foreach (string folder in new[] { "api", "web", "pwa" })
                Directory.CreateDirectory(Path.Combine(Target, folder));
            string file = Environment.GetEnvironmentVariable("APPHOST_CONFIG") ?? "/etc/jalrevik/applicationHost.config";
            try
            {
                Assert.Equal(Done(4), Deploy("app"));

                // The host file must gain an app pool named after app on runtime v4.0, a /app
                // virtual directory mapped to the target on Default Web Site, and an application
                // for each folder on that pool.
                XElement host = XDocument.Load(file).Root.Element("system.applicationHost");
                Assert.Equal("v4.0", (string)host.Element("applicationPools").Elements("add").Single(p => (string)p.Attribute("name") == app + " AppPool").Attribute("managedRuntimeVersion"));
                XElement site = host.Element("sites").Elements("site").Single(s => (string)s.Attribute("name") == "Default Web Site");
                Assert.Equal(Target, (string)site.Element("application").Elements("virtualDirectory").Single(v => (string)v.Attribute("path") == "/" + app).Attribute("physicalPath"));
                foreach (string folder in new[] { "api", "web", "pwa" })
                {
                    XElement application = site.Elements("application").Single(e => (string)e.Attribute("path") == "/" + app + "/" + folder);
                    Assert.Equal(app + " AppPool", (string)application.Attribute("applicationPool"));
                    // Separators are normalized to '/', so either style written by the engine
                    // compares equal.
                    Assert.Equal(Target + "/" + folder, ((string)application.Element("virtualDirectory").Attribute("physicalPath")).Replace('\\', '/'));
                }
            }
            finally
            {
                XDocument doc = XDocument.Load(file);
                doc.Descendants().Where(e => ((string)e.Attribute("path") ?? (string)e.Attribute("name") ?? "").Contains(app)).Remove();
                doc.Save(file);
            }
        }

        [Fact]
        public void TheScriptsRunOnTheTargetDatabase()
        {
            Package("Solicitudes.pbp");
            try
            {
                // Done(6) is the scripts status; reading back the row from FullScript.sql shows
                // Adjuntos.sql ran before it and created the table.
                Assert.Equal(Done(6), Deploy("scripts"));

                Assert.Equal("Solicitud", DesignerHosts.Scalar("SELECT Nombre FROM Adj_" + app + " WHERE AdjId = @Id", 1));
            }
            finally
            {
                // Drops the scratch table even if the step failed; the id argument is not used by
                // this SQL.
                DesignerHosts.Scalar("DROP TABLE Adj_" + app, 0);
            }
        }

        [Fact]
        public void TheConnectorsAreCreatedAndTheProcessSyncedWithTheirNodes()
        {
            Package("Solicitudes.pbp");
            // The sync step writes PngId into the target's pwa/Web.config, so the files are copied
            // first; that summary is not checked.
            Deploy("copy");

            Assert.Equal(Done(8, 10), Deploy("connectors sync"));

            XmlDocument pbp = Xml(Path.Combine(root, "Process/Solicitudes.pbp"));
            // The connector nodes are written back into the package's process file under the menu
            // item with ActId 1, in the order of Connectors.json.
            XmlNodeList nodes = pbp.SelectNodes("//BusinessProcessProperties[ActId='1']/Functions/Function");
            Assert.Equal(new[] { "Asp", "JalrevikMobile" }, nodes.Cast<XmlNode>().Select(n => n.SelectSingleNode("Properties/TypeId").InnerText));
            XmlDocument web = new XmlDocument();
            // FncDefinition is stored as UTF-16 bytes, hence Encoding.Unicode; the web node's Url
            // joins host, virtual directory, the web folder and its page.
            web.LoadXml(Encoding.Unicode.GetString((byte[])DesignerHosts.Scalar("SELECT FncDefinition FROM BprFunctions WHERE FncId = @Id", int.Parse(nodes[0].SelectSingleNode("Properties/Id").InnerText))));
            Assert.Equal("http://forms01/" + app + "/web/Alta.aspx", web.SelectSingleNode("//Definition/Url").InnerText);
            XmlDocument mobile = new XmlDocument();
            mobile.LoadXml(Encoding.Unicode.GetString((byte[])DesignerHosts.Scalar("SELECT FncDefinition FROM BprFunctions WHERE FncId = @Id", int.Parse(nodes[1].SelectSingleNode("Properties/Id").InnerText))));
            // The mobile node keeps its ConnectorPage value unchanged.
            Assert.Equal("12", mobile.SelectSingleNode("//Definition/Url").InnerText);
            int pngId = int.Parse(Setting("pwa", "PngId"));
            Assert.Equal("1", Setting("pwa", "VersionId"));
            // The token was filled from the definition's ExistingOrgId Org1 and
            // ExistingOrgDescription Ventas.
            Assert.Equal("Solicitudes Org1-Ventas", DesignerHosts.Scalar("SELECT PngDescription FROM BPD_BusinessProcess WHERE PngId = @Id", pngId));
        }

        [Fact]
        public void ABpmnProcessIsSyncedThroughTheDesignerService()
        {
            // The .pbpx name makes Package write the BPMN wrapper and its .diagram file.
            Package("Solicitudes.pbpx");
            Deploy("copy");

            Assert.Equal(Done(10), Deploy("sync"));

            int pngId = int.Parse(Setting("pwa", "PngId"));
            Assert.Equal(1, Convert.ToInt32(DesignerHosts.Scalar("SELECT count(*) FROM BPD_BusinessProcess WHERE PngId = @Id", pngId)));
            Assert.Equal(1, Convert.ToInt32(DesignerHosts.Scalar("SELECT count(*) FROM BPD_BusinessProcessBPMN WHERE PngId = @Id", pngId)));
            // The wrapper's 7^2 rules-state text is stored as rule 7 with state 2.
            Assert.Equal(2, Convert.ToInt32(DesignerHosts.Scalar("SELECT SstId FROM BPD_BusinessRulesState WHERE BrId = 7 AND PngId = @Id", pngId)));
            // The sync writes server info holding the new PngId back into the wrapper's
            // serversInfo attribute.
            Assert.Contains("PngId", XDocument.Load(Path.Combine(root, "Process/Solicitudes.pbpx")).Root.Attribute("serversInfo").Value);
        }
    }
}
