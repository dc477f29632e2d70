/*
 * Tests the designer service and the SOAP port as running processes. The "Designer hosts"
 * collection makes them share one DesignerHosts fixture, which is created before the first test in
 * the collection and disposed after the last. The fixture starts the SOAP port site with sites.sh
 * and the designer service under mono-service, waits until the service's TCP port accepts, and
 * offers Scalar for reading back what was stored. DesignerServiceTests calls the service through
 * the PBRESI client, by method name through Invoke and by typed operations. SoapPortTests goes
 * through the deployer's Engine and its connector client. Fresh ids keep each test's rows apart in
 * the shared database.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Deployer.BC.Jalrevik.JalrevikSync;
using Deployer.BC.Jalrevik2001Cnn;
using Deployer.BC.JalrevikPBRESI;
using Deployer.BE;
using JALREVIK.BPMSuite.DigitalGate.SiteHelper;
using Xunit;
using Designer = JALREVIK.BPMSuite.Designer.Services.QuaroRex;

namespace Enterprise.Tests.Deployer
{
    /// <summary>
    /// The designer service 047 (under mono-service, as its README line starts it) and the SOAP port
    /// 154 (served by sites.sh), called through the deployer's (015) clients with the sync user
    /// setup.sh adds; what they store is read back from database BpRepository.
    /// </summary>
    [CollectionDefinition("Designer hosts")]
    public class DesignerHostsCollection : ICollectionFixture<DesignerHosts>
    {
    }

    public sealed class DesignerHosts : IDisposable
    {
        /// <summary>
        /// Five levels up from the test binaries' folder is taken as the repository root; sites.sh,
        /// the service build output and the deploy tool's config are found from there.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        /// <summary>
        /// mono-service writes the service's process id to this lock file, and Dispose reads it to
        /// stop the service.
        /// </summary>
        private const string Lock = "/tmp/jalrevik-dbmn-tests.lock";

        public DesignerHosts()
        {
            Run("bash sites.sh JalrevikSoapPort");
            Run("mono-service -l:" + Lock + " -d:047_JALREVIKBPMSuiteDesignerServices/bin/Debug/net48 JALREVIK.BPMSuite.Designer.Services.QuaroRex.exe");
            // Polls up to 100 times, 200 ms apart, for about 20 seconds in all; if the port never
            // accepts, the constructor returns anyway and the tests fail on their calls.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", 8047)) return; }
                catch (SocketException) { Thread.Sleep(200); }
            }
        }

        public void Dispose()
        {
            // Only the designer service is stopped here; nothing in Dispose touches what sites.sh
            // started.
            if (File.Exists(Lock))
            {
                // kill -9 ends the service at once; the lock file is deleted so the next
                // mono-service start does not find it.
                Run("kill -9 " + File.ReadAllText(Lock).Trim());
                File.Delete(Lock);
            }
        }

        // Output to /dev/null: the servers started stay on and would hold the runner's output open.
        private static void Run(string command)
        {
            // The command runs through bash -c with all three streams redirected; the wait is
            // capped at 30 seconds, and a command still running then is left alone.
            using (Process p = Process.Start(new ProcessStartInfo("bash", "-c \"" + command + " > /dev/null 2>&1 < /dev/null\"") { UseShellExecute = false, WorkingDirectory = Root }))
                p.WaitForExit(30000);
        }

        public static object Scalar(string sql, object id, string database = "BpRepository")
        {
            using (SqlConnection cnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + database + ";User ID=sa;Password=sa;"))
            using (SqlCommand cmd = new SqlCommand(sql, cnn))
            {
                cmd.Parameters.AddWithValue("@Id", id);
                cnn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }

    [Collection("Designer hosts")]
    public class DesignerServiceTests
    {
        private static PBRESIClient Client()
        {
            // A new client per call, over a basic HTTP binding to the service's PBRESI endpoint.
            return new PBRESIClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:8047/PBRESI"));
        }

        private static string Invoke(string method, ParamList list)
        {
            // The method name is prefixed with BPDSynchronization and the parameter list goes as
            // its ToString text; the answer is read from the InvokeResponse.
            return ((InvokeResponse)Client().Invoke(new InvokeRequest { MethodName = "BPDSynchronization|" + method, ParamList = list.ToString() })).Result;
        }

        /// <summary>
        /// The credentials each call starts with; by default the sync user's right password.
        /// </summary>
        private static ParamList User(string password = "sync")
        {
            ParamList list = new ParamList();
            list.Add("UsrId", "sync");
            list.Add("UsrPwd", password);
            return list;
        }

        [Fact]
        public void ConnectAnswersTheSyncUserAndRefusesAWrongPassword()
        {
            Assert.Equal("sync", Invoke("Connect", User()));
            // A wrong password comes back as a SOAP fault; ThrowsAny also accepts subclasses such
            // as the generic FaultException.
            Assert.ThrowsAny<FaultException>(() => Invoke("Connect", User("otra")));
        }

        [Fact]
        public void ANewProcessIdIsStoredWithItsVersionAndRuleStates()
        {
            // A fresh process id per test keeps its rows apart from those of other tests and
            // earlier runs.
            int pngId = int.Parse(Invoke("BusinessProcessGetNewPngId", User()));
            ParamList add = User();
            add.Add("PngId", pngId);
            add.Add("VersionId", 1);
            add.Add("PngDescription", "Compras");
            add.Add("PngDefinition", "definicion");
            add.Add("ServerId", "http://127.0.0.1/pectrasoapport");
            add.Add("VersionActive", 1);
            Invoke("BusinessProcessAdd", add);
            // The rule-state call carries only its own parameters, with no user credentials.
            ParamList state = new ParamList();
            state.Add("BrId", 7);
            state.Add("PngId", pngId);
            state.Add("ProdId", 0);
            state.Add("VersionId", 1);
            state.Add("SstId", 3);
            Invoke("BusinessRulesStateAdd", state);

            Assert.Equal("Compras", DesignerHosts.Scalar("SELECT PngDescription FROM BPD_BusinessProcess WHERE PngId = @Id AND VersionId = 1 AND VersionActive = 1", pngId));
            Assert.Equal(3, Convert.ToInt32(DesignerHosts.Scalar("SELECT SstId FROM BPD_BusinessRulesState WHERE PngId = @Id AND BrId = 7", pngId)));
        }

        [Fact]
        public void TheBpmnNetsOfAVersionReplaceTheStoredOnes()
        {
            int pngId = int.Parse(Invoke("BusinessProcessGetNewPngId", User()));
            BusinessProcessBPMNAddRequest request = new BusinessProcessBPMNAddRequest
            {
                PngId = pngId,
                VersionId = 1,
                SubProcesses = new[] { new BusinessProcessBPMNDefinition { NetId = "principal", ParentNetId = "", PbpxDefinition = "pbpx", PbpxDefinitionDiag = "diag", LevelNet = 0 } }
            };
            Client().BusinessProcessBPMNAdd(request);
            // The second add changes only the process name for the same id, version and net; a
            // single remaining row with the new name shows the version's stored nets were
            // replaced.
            request.SubProcesses[0].ProcessName = "Segunda";
            Client().BusinessProcessBPMNAdd(request);

            Assert.Equal(1, Convert.ToInt32(DesignerHosts.Scalar("SELECT COUNT(*) FROM BPD_BusinessProcessBPMN WHERE PngId = @Id", pngId)));
            Assert.Equal("Segunda", DesignerHosts.Scalar("SELECT ProcessName FROM BPD_BusinessProcessBPMN WHERE PngId = @Id AND PbpxDefinitionDiag = 'diag'", pngId));
        }

        [Fact]
        public void InvokeEsbTakesAndAnswersTheRequestAsXmlText()
        {
            // InvokeESB takes and returns XML text, so one serializer for the base type writes the
            // request and reads the answer, which is then cast to InvokeResponse.
            XmlSerializer xs = new XmlSerializer(typeof(Designer.RequestResponseBase));
            StringWriter request = new StringWriter();
            xs.Serialize(request, new Designer.InvokeRequest { MethodName = "BPDSynchronization|Connect", ParamList = User().ToString() });

            string answer = Client().InvokeESB(request.ToString());

            Designer.InvokeResponse response = (Designer.InvokeResponse)xs.Deserialize(new StringReader(answer));
            Assert.Equal("sync", response.Result);
        }
    }

    [Collection("Designer hosts")]
    public class SoapPortTests
    {
        /// <summary>
        /// The connector client appends its own path to this base address.
        /// </summary>
        private const string Port = "http://127.0.0.1/pectrasoapport";

        [Fact]
        public void ConnectTellsTheSyncUserFromAWrongPassword()
        {
            Assert.True(new Engine().Connect("sync", "sync", Port));
            // A wrong password makes Connect return false rather than throw.
            Assert.False(new Engine().Connect("sync", "otra", Port));
        }

        [Fact]
        public void OrganizationsAreListedWithTheirOperationalUnits()
        {
            string orgId = "PR" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DesignerHosts.Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@Id, 'Ventas'); INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@Id, 'Norte')", orgId, "Jalrevik");
            try
            {
                OrganizationUoBE organization = new Engine().GetOrganizations("sync", "sync", Port).Single(o => o.OrgId == orgId);

                Assert.Equal("Norte", organization.UoId);
                Assert.Equal("Ventas", organization.OrgDescription);
                // With a wrong password the organization list comes back empty rather than
                // throwing.
                Assert.Empty(new Engine().GetOrganizations("sync", "otra", Port));
            }
            finally
            {
                DesignerHosts.Scalar("DELETE FROM UsrOrgUos WHERE OrgId = @Id; DELETE FROM UsrOrgDefinition WHERE OrgId = @Id", orgId, "Jalrevik");
            }
        }

        [Fact]
        public void AProcessFileIsStoredUnderANewIdWithItsServerEntry()
        {
            // GetTempFileName creates an empty file, which is then overwritten with a process
            // definition whose description holds the @Org-Id token.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<JalrevikBPEngine><BusinessProcess><Properties><Description><Languages><Language><LanguageId>Spanish</LanguageId><Default>1</Default>" +
                "<Description>Alta @Org-Id</Description></Language></Languages></Description><Synchronize /></Properties><Profiles /></BusinessProcess></JalrevikBPEngine>");
            try
            {
                Engine engine = new Engine();
                int pngId = engine.CreatePngId("sync", "sync", Port);

                // SyncProcess returns the id it stored under; with org 10 and description Ventas,
                // the description becomes "Alta 10-Ventas" and the definition gains an
                // OrgDescription CDATA element.
                Assert.Equal(pngId, engine.SyncProcess("10", "1", "Ventas", pngId, "sync", "sync", Port, file));
                Assert.Equal("Alta 10-Ventas", DesignerHosts.Scalar("SELECT PngDescription FROM BPD_BusinessProcess WHERE PngId = @Id", pngId));
                Assert.Contains("<OrgDescription><![CDATA[Ventas]]></OrgDescription>", (string)DesignerHosts.Scalar("SELECT PngDefinition FROM BPD_BusinessProcess WHERE PngId = @Id", pngId));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AConnectorFunctionIsAddedReadAndCompleted()
        {
            EngineSoapPortClient client = new EngineSoapPortClient(new BasicHttpBinding(), new EndpointAddress(Port + "/CnnSync/Jalrevik2001Cnn.ASP"));
            // Adds an Asp function and returns its new id; GetOneNode then gives its XML with an
            // empty Definition.
            int fncId = client.FncAddFncIdGet(new FncAddFncIdGetRequest("sync", "sync", "Alta de compra", "Asp", "", "", "Jalrevik Forms Implementador", 1, "", "")).Result;
            string function = client.GetOneNode(new GetOneNodeRequest("sync", "sync", fncId)).Result;
            Assert.Contains("<Id><![CDATA[" + fncId + "]]></Id>", function);
            Assert.Contains("<Definition><Url /><OpenInNewWindow /><AddTrxId /></Definition>", function);

            // The node just read is written back with only its Url filled in.
            client.UpdateDefinition(new UpdateDefinitionRequest("sync", "sync", fncId, function.Replace("<Url />", "<Url>http://forms/App/web/Alta.aspx</Url>")));

            // Stored as UTF-16 bytes, as the deployed connectors are.
            Assert.Contains("<Url>http://forms/App/web/Alta.aspx</Url>", Encoding.Unicode.GetString((byte[])DesignerHosts.Scalar("SELECT FncDefinition FROM BprFunctions WHERE FncId = @Id", fncId)));
            // Here a wrong password makes the read throw a fault, unlike Engine.Connect, which
            // returns false.
            Assert.Throws<FaultException>(() => client.GetOneNode(new GetOneNodeRequest("sync", "otra", fncId)));
        }
    }
}
