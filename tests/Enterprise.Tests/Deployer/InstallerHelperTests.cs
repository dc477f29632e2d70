using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace Enterprise.Tests.Deployer
{
    /// <summary>
    /// 024 /X writes the table BprFunctions to tplBprFunctions.xml beside the exe. 024's load mode, run as its README line starts it (under a virtual display, its login and
    /// organization dialogs answered with xdotool as a user would): the functions of
    /// tplBprFunctions.xml go into BprFunctions (database BpRepository) with the forms server in
    /// their Url, the process file beside the exe takes their new ids and is stored through the
    /// SOAP port under a new process id.
    /// </summary>
    [Collection("Designer hosts")]
    public class InstallerHelperTests
    {
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string Pbp = Path.Combine(Dir, "Desarrollo de aplicaciones para procesos.pbp");

        private const string Answer = @"mono Jalrevik.Forms.Utils.InstallerHelper.exe /JalrevikWebServer:127.0.0.1 /FormsWebServer:Forms01 /JalrevikSqlServer:127.0.0.1 /JalrevikDB:BpRepository /U:sa /P:sa &
p=$!
click() { xdotool mousemove --window $1 $2 $3 click 1; sleep 0.5; }
for i in $(seq 120); do
  kill -0 $p 2>/dev/null || exit 0
  for w in $(xdotool search --onlyvisible --name '^JALREVIK Forms$' 2>/dev/null); do
    if [ -z ""$login"" ] && xdotool getwindowgeometry $w | grep -q 'Geometry: 310x110'; then
      click $w 150 22; xdotool type sync; click $w 150 52; xdotool type sync; xdotool key Return; login=1
    fi
  done
  for w in $(xdotool search --onlyvisible --name '^Organizaciones$' 2>/dev/null); do click $w 32 68; click $w 434 257; done
  sleep 0.5
done
kill $p
";

        // setsid: the program, its display and the wrapper form one process group, ended together.
        // True when the program ended by itself.
        private static bool XvfbRun(string command)
        {
            using (Process process = Process.Start(new ProcessStartInfo("setsid", "xvfb-run -a " + command) { UseShellExecute = false, WorkingDirectory = Dir }))
            {
                if (process.WaitForExit(90000))
                    return true;
                using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM -- -" + process.Id) { UseShellExecute = false }))
                    kill.WaitForExit();
                return false;
            }
        }

        [Fact]
        public void XClosesItsWindowWhenTheTableCannotBeRead()
        {
            // no schema of that name: the export throws in Load, and the form closed on it stays closed
            Assert.True(XvfbRun("mono Jalrevik.Forms.Utils.InstallerHelper.exe /JalrevikWebServer:127.0.0.1 /FormsWebServer:Forms01 /JalrevikSqlServer:127.0.0.1 /JalrevikDB:NoSuchDb /U:sa /P:sa /X"));
        }

        [Fact]
        public void XWritesTheTableWithEachFunctionNumberedByItsRow()
        {
            // /X writes every row of the table: a database of its own, its BprFunctions as db/BpRepository defines it
            string db = "X" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DesignerHosts.Scalar("CREATE SCHEMA " + db + "; CREATE TABLE " + db + ".BprFunctions (LIKE BprFunctions INCLUDING ALL)", 0);
            string function = "<Function><Properties><Id><![CDATA[77]]></Id><Description>Baja</Description></Properties>" +
                "<Definition><Url><![CDATA[http://[FormsWebServerName]/App/web/Baja.aspx]]></Url></Definition></Function>";
            string insert = "INSERT INTO BprFunctions (FncConType, FncCategory, FncVersion, FncDescription, FncDefinition) VALUES ('Asp', 'Jalrevik Forms', '1', 'Baja', @Id) SELECT @@IDENTITY";
            DesignerHosts.Scalar(insert, Encoding.Unicode.GetBytes(function.Replace("Baja", "Alta")), db);
            int fncId = Convert.ToInt32(DesignerHosts.Scalar(insert, Encoding.Unicode.GetBytes(function), db));
            string file = Path.Combine(Dir, "tplBprFunctions.xml");
            File.Delete(file);
            try
            {
                XvfbRun("mono Jalrevik.Forms.Utils.InstallerHelper.exe /JalrevikWebServer:127.0.0.1 /FormsWebServer:Forms01 /JalrevikSqlServer:127.0.0.1 /JalrevikDB:" + db + " /U:sa /P:sa /X");
            }
            finally
            {
                DesignerHosts.Scalar("DROP SCHEMA " + db + " CASCADE", 0);
            }

            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            XmlNode row = saved.SelectSingleNode("//Table[FncId='" + fncId + "']");
            Assert.Equal("Baja", row.SelectSingleNode("FncDescription").InnerText);
            XmlDocument stored = new XmlDocument();
            stored.LoadXml(Encoding.Unicode.GetString(Convert.FromBase64String(row.SelectSingleNode("FncDefinition").InnerText)));
            Assert.Equal("2", stored.SelectSingleNode("//Properties/Id").InnerText);
            Assert.Equal("http://[FormsWebServerName]/App/web/Baja.aspx", stored.SelectSingleNode("//Definition/Url").InnerText);
        }

        [Fact]
        public void TheFunctionsAreLoadedAndTheProcessIsStoredWithTheirIds()
        {
            string function = "<Function><Properties><Id><![CDATA[1]]></Id><Description>Alta</Description></Properties>" +
                "<Definition><Url><![CDATA[http://[FormsWebServerName]/App/web/Alta.aspx]]></Url></Definition></Function>";
            File.WriteAllText(Path.Combine(Dir, "tplBprFunctions.xml"), "<NewDataSet><Table><FncId>1</FncId><FncConType>Asp</FncConType>" +
                "<FncCategory>Jalrevik Forms</FncCategory><FncVersion>1</FncVersion><FncDescription>Alta</FncDescription><FncDefinition>" +
                Convert.ToBase64String(Encoding.Unicode.GetBytes(function)) + "</FncDefinition></Table></NewDataSet>");
            File.WriteAllText(Pbp, "<JalrevikBPEngine><BusinessProcess><Properties><Description><Languages><Language><Default>1</Default>" +
                "<Description>Desarrollo de aplicaciones</Description></Language></Languages></Description><Synchronize><Servers /></Synchronize>" +
                "</Properties><Profiles /><MenuItems><MenuItem><Functions><FunctionItem>" + function + "</FunctionItem></Functions></MenuItem>" +
                "</MenuItems></BusinessProcess></JalrevikBPEngine>");
            string script = Path.Combine(Dir, "answer-024.sh");
            File.WriteAllText(script, Answer);

            string orgId = "PR" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // the organizations dialog lists this test's organization alone: its first row is the one picked
            DesignerHosts.Scalar("INSERT INTO UsrOrgDefinition (OrgId, OrgDescription) VALUES (@Id, 'Ventas'); INSERT INTO UsrOrgUos (OrgId, UoId) VALUES (@Id, 'Norte'); UPDATE UsrOrgUos SET Activo = 0 WHERE OrgId <> @Id", orgId, "Jalrevik");
            XvfbRun("bash \"" + script + "\"");
            DesignerHosts.Scalar("DELETE FROM UsrOrgUos WHERE OrgId = @Id; DELETE FROM UsrOrgDefinition WHERE OrgId = @Id; UPDATE UsrOrgUos SET Activo = 1", orgId, "Jalrevik");

            XmlDocument pbp = new XmlDocument();
            pbp.Load(Pbp);
            int fncId = int.Parse(pbp.SelectSingleNode("//FunctionItem/Function/Properties/Id").InnerText);
            int pngId = int.Parse(pbp.SelectSingleNode("//Synchronize/Servers/Server/PngId").InnerText);
            Assert.Equal("http://127.0.0.1/pectrasoapport", pbp.SelectSingleNode("//Synchronize/Servers/Server/ServerId").InnerText);
            XmlDocument stored = new XmlDocument();
            stored.LoadXml(Encoding.Unicode.GetString((byte[])DesignerHosts.Scalar("SELECT FncDefinition FROM BprFunctions WHERE FncId = @Id", fncId)));
            Assert.Equal(fncId.ToString(), stored.SelectSingleNode("//Properties/Id").InnerText);
            Assert.Equal("http://forms01/App/web/Alta.aspx", stored.SelectSingleNode("//Definition/Url").InnerText);
            Assert.Equal("Desarrollo de aplicaciones", DesignerHosts.Scalar("SELECT PngDescription FROM BPD_BusinessProcess WHERE PngId = @Id", pngId));
        }
    }
}
