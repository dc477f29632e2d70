/*
 * Tests the deploy engine's input checks and its site-settings steps, using a temp folder made
 * fresh for each test. xUnit creates a new instance per test, so the constructor makes the folder
 * and Dispose deletes it, and file-based tests never see each other's files. Validation goes
 * through the public AutoDeploy, which must throw a specific message. The settings steps are
 * private static methods reached by reflection through Step. Each step is fed a Web.config or
 * manifest.json written into the folder, and the result is read back with Setting or by parsing
 * the JSON.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Deployer.BE;
using Newtonsoft.Json.Linq;
using Xunit;
using DeployEngine = Deployer.BC.Engine;

namespace Enterprise.Tests.Deployer
{
    /// <summary>
    /// 015: the deploy definition is checked before anything is touched, and the published sites'
    /// settings are rewritten for the target (web APIUrl, manifest).
    /// </summary>
    public class DeployerEngineTests : IDisposable
    {
        /// <summary>
        /// The GUID suffix gives each test instance its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "jalrevik-deploy-" + Guid.NewGuid().ToString("N"));

        public DeployerEngineTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Every section is present here, so each theory case can null or blank exactly one piece
        /// and expect the message for that piece alone.
        /// </summary>
        private static DefinitionBE Definition(string cnnString, string elevatedCnnString)
        {
            return new DefinitionBE
            {
                DataBase = new DataBase { ConnectionStringDecrypted = cnnString, ConnectionStringDecryptedWithElevatedPrivilegesForDeploy = elevatedCnnString },
                Jalrevik = new global::Deployer.BE.Jalrevik(),
                WebSite = new WebSite(),
                PWA = new PWA(),
                Steps = new Steps()
            };
        }

        /// <summary>
        /// Each row pairs a case label, switched on in the theory, with the exact message
        /// AutoDeploy must throw; the first two rows share one message, so a null definition and a
        /// null section of it are reported alike.
        /// </summary>
        public static readonly TheoryData<string, string> IncompleteDefinitions = new TheoryData<string, string>
        {
            { "no definition", "Debe establecer la definición completa de la implementación a realizar" },
            { "no Jalrevik", "Debe establecer la definición completa de la implementación a realizar" },
            { "no database", "Debe establecer la definición de la base de datos" },
            { "no connection string", "Debe establecer la cadena de conexión a la base de datos que será utilizada una vez implementada la solución" },
            { "no elevated connection string", "Debe establecer la cadena de conexión a la base de datos que será utilizada para generar los objetos necesarios del deploy" },
        };

        [Theory]
        [MemberData(nameof(IncompleteDefinitions))]
        public void AnIncompleteDefinitionStopsTheDeployWithWhatIsMissing(string missing, string message)
        {
            DefinitionBE definition = Definition("Data Source=db", "Data Source=db");
            // Only one part is removed per case; the connection string case uses a single space,
            // so the check has to reject whitespace-only text as well.
            switch (missing)
            {
                case "no definition": definition = null; break;
                case "no Jalrevik": definition.Jalrevik = null; break;
                case "no database": definition.DataBase = null; break;
                case "no connection string": definition.DataBase.ConnectionStringDecrypted = " "; break;
                case "no elevated connection string": definition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy = ""; break;
            }

            // Assert.Throws requires the thrown type to be exactly System.Exception, not a
            // subclass.
            Exception ex = Assert.Throws<Exception>(() => DeployEngine.AutoDeploy(definition));

            Assert.Equal(message, ex.Message);
        }

        [Fact]
        public void TheOleDbProviderIsDroppedAndAnUnreachableDatabaseStopsTheDeploy()
        {
            // Both strings carry an OLE DB Provider key and a Connect Timeout of 3, so the
            // connection attempt fails quickly and the test can then check what was done to the
            // strings.
            DefinitionBE definition = Definition(
                "Provider=SQLOLEDB.1;Data Source=127.0.0.1,9;Initial Catalog=Forms;User ID=sa;Password=sa;Connect Timeout=3",
                "Provider=SQLOLEDB.1;Data Source=127.0.0.1,9;Initial Catalog=Forms;User ID=sa;Password=sa;Connect Timeout=3");

            Exception ex = Assert.Throws<Exception>(() => DeployEngine.AutoDeploy(definition));

            Assert.StartsWith("Error al intentar conectarse a la base de datos destino.", ex.Message);
            // The engine rewrites the definition's strings in place, so the dropped Provider key
            // shows on the same object after the throw.
            Assert.DoesNotContain("provider", definition.DataBase.ConnectionStringDecrypted.ToLowerInvariant());
            Assert.DoesNotContain("provider", definition.DataBase.ConnectionStringDecryptedWithElevatedPrivilegesForDeploy.ToLowerInvariant());
        }

        // The settings steps of AutoDeploy, reached directly: the deploy only gets to them once the
        // target database and the Jalrevik servers have answered.
        private static void Step(string name, params object[] args)
        {
            // Invoke wraps any exception thrown by the step in TargetInvocationException; if the
            // name or the binding flags stop matching, GetMethod returns null and Invoke fails
            // with NullReferenceException.
            typeof(DeployEngine).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        private void WebConfig(string appSettings)
        {
            // Overwrites any earlier Web.config, wrapping the given add elements in a minimal
            // configuration document.
            File.WriteAllText(Path.Combine(folder, "Web.config"), "<configuration><appSettings>" + appSettings + "</appSettings></configuration>");
        }

        private string Setting(string key)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(folder, "Web.config"));
            XmlNode node = doc.SelectSingleNode("//appSettings/add[@key='" + key + "']");
            // Null means no add element has the key, which lets a test tell that a key was
            // replaced rather than kept.
            return node == null ? null : node.Attributes["value"].Value;
        }

        /// <summary>
        /// In the first row APIUrl already sits among other keys; in the second only Titulo exists
        /// and must be gone afterwards, so the step rewrites that entry instead of adding APIUrl
        /// beside it.
        /// </summary>
        [Theory]
        [InlineData("<add key=\"Otro\" value=\"x\" /><add key=\"APIUrl\" value=\"http://old/api/\" />", null)]
        [InlineData("<add key=\"Titulo\" value=\"x\" />", "Titulo")]
        public void TheWebSiteGetsTheApiUrlEndingInASlash(string appSettings, string replacedKey)
        {
            WebConfig(appSettings);

            // The URL is passed without a trailing slash and must come back with one.
            Step("SetWebConfigWeb", folder, "http://forms.local/App/api");

            Assert.Equal("http://forms.local/App/api/", Setting("APIUrl"));
            if (replacedKey != null)
                Assert.Null(Setting(replacedKey));
        }

        [Fact]
        public void ThePwaGetsTheSyncedProcessIdBesideItsApiUrl()
        {
            WebConfig("<add key=\"ApiUrl\" value=\"http://forms.local/App/api\" />");

            // The second argument is null and the existing ApiUrl is left as it was, while PngId
            // takes the passed 7 and VersionId becomes 1 although no version is passed.
            Step("SetWebConfigPwa", folder, null, "7");

            Assert.Equal("http://forms.local/App/api", Setting("ApiUrl"));
            Assert.Equal("7", Setting("PngId"));
            Assert.Equal("1", Setting("VersionId"));
        }

        [Fact]
        public void ThePwaManifestTakesTheShortNameAndKeepsTheRest()
        {
            File.WriteAllText(Path.Combine(folder, "manifest.json"), "{ \"short_name\": \"Jalrevik\", \"name\": \"Jalrevik Forms\", \"start_url\": \"./Default\" }");

            // Both short_name and name take the one value passed, while other keys such as
            // start_url survive the rewrite.
            Step("SetManifestPwa", folder, "Compras");

            JObject manifest = JObject.Parse(File.ReadAllText(Path.Combine(folder, "manifest.json")));
            Assert.Equal("Compras", (string)manifest["short_name"]);
            Assert.Equal("Compras", (string)manifest["name"]);
            Assert.Equal("./Default", (string)manifest["start_url"]);
        }
    }
}
