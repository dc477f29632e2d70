using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using Jalrevik.Forms.Utils.Encrypter;
using Xunit;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// 014's connection-string wizard as its README line starts it, under a virtual display, its
    /// buttons clicked with xdotool as a user would: the file's DefaultConnectionString is decrypted,
    /// passed through the Data Link dialog ("..."), tested on the SQL Server stand-in, encrypted again under a new key and written back.
    /// </summary>
    public class CnnStringWizardTests : IDisposable
    {
        private const string CnnString = "Data Source=127.0.0.1;Initial Catalog=BpRepository;User ID=sa;Password=sa;";
        private static readonly string Exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../014_PriroTra/bin/Debug/net48"));
        private readonly string folder = Path.Combine(Path.GetTempPath(), "jalrevik-wizard-" + Guid.NewGuid().ToString("N"));

        // The message box after Probar shares the form's title; its size goes to probar.txt.
        private const string Answer = @"mono PriroTra.exe &
p=$!
win() { for i in $(seq 40); do w=$(xdotool search --onlyvisible --name ""$1"" 2>/dev/null | head -1); [ -n ""$w"" ] && { echo $w; return; }; sleep 0.5; done; }
click() { xdotool mousemove --window $1 10 10 click 1; sleep 1; }
click $(win '^Siguiente >$')
win '^Open$' > /dev/null; sleep 1; xdotool type --delay 20 ""$1""; xdotool key Return; sleep 1
click $(win '^Siguiente >$')
xdotool mousemove --window $(win '^tabDecrypt$') 205 108 click 1; sleep 0.5; xdotool type --delay 20 clave; sleep 0.5
click $(win '^Desencriptar$')
click $(win '^Modificar$')
click $(win '^\.\.\.$'); win '^Propiedades de v' > /dev/null; sleep 1; xdotool key Return; sleep 1
click $(win '^Probar$'); win '^OK$' > /dev/null; sleep 1
for w in $(xdotool search --onlyvisible --name '^Asistente de cadena de conexi'); do xdotool getwindowgeometry $w | grep Geometry; done > ""$2""
click $(win '^OK$')
t=$(win '^tabConnectionString$')
xdotool mousemove --window $t 160 182 click 1; sleep 0.5; xdotool type --delay 20 nueva1; sleep 0.5
xdotool mousemove --window $t 160 210 click 1; sleep 0.5; xdotool type --delay 20 nueva1; sleep 0.5
click $(win '^Encriptar$'); click $(win '^OK$')
click $(win '^Cerrar$')
sleep 1; kill $p 2>/dev/null
";

        public CnnStringWizardTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheStringIsDecryptedTestedAndWrittenBackUnderANewKey()
        {
            string config = Path.Combine(folder, "app.config");
            string key;
            string encrypted = CnnStringProvider.EncryptCnnString(CnnString, "clave", folder, out key);
            File.WriteAllText(config, "<configuration><connectionStrings><add name=\"DefaultConnectionString\" connectionString=\"" + encrypted +
                "\" /></connectionStrings><appSettings><add key=\"CnnKeyEncripted\" value=\"" + key + "\" /></appSettings></configuration>");
            string script = Path.Combine(folder, "answer-014.sh");
            File.WriteAllText(script, Answer);

            // setsid: the program, its display and the wrapper form one process group, ended together.
            // Mono's Open dialog starts on the Desktop and refuses any file while $HOME/Desktop does not exist: the run gets a home of its own that has one.
            ProcessStartInfo start = new ProcessStartInfo("setsid", "xvfb-run -a bash \"" + script + "\" \"" + config + "\" \"" + Path.Combine(folder, "probar.txt") + "\"") { UseShellExecute = false, WorkingDirectory = Exe };
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(folder, "home", "Desktop")).Parent.FullName;
            using (Process process = Process.Start(start))
            {
                if (!process.WaitForExit(90000))
                    using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM -- -" + process.Id) { UseShellExecute = false }))
                        kill.WaitForExit();
            }

            // The form and one message box of a single line (CheckConnectionOk; an error adds its text below).
            string[] boxes = File.ReadAllLines(Path.Combine(folder, "probar.txt"));
            Assert.Equal(2, boxes.Length);
            Assert.Contains(boxes, b => b.Trim().EndsWith("x92"));
            XmlDocument doc = new XmlDocument();
            doc.Load(config);
            string passPhrase = CnnStringProvider.DecryptString(doc.SelectSingleNode("//appSettings/add[@key='CnnKeyEncripted']/@value").Value);
            Assert.Equal("nueva1", passPhrase);
            // "..." hands the string to the Data Link dialog and takes it back without its Provider.
            Assert.True(new DbConnectionStringBuilder { ConnectionString = CnnString }.EquivalentTo(new DbConnectionStringBuilder
            {
                ConnectionString = CnnStringProvider.GetDecryptedCnnString(doc.SelectSingleNode("//connectionStrings/add[@name='DefaultConnectionString']/@connectionString").Value, passPhrase)
            }));
        }

        [Fact]
        public void AFileWithoutTheKeyEntryKeepsItsOtherSettings()
        {
            string config = Path.Combine(folder, "app.config");
            string key;
            File.WriteAllText(config, "<configuration><connectionStrings><add name=\"DefaultConnectionString\" connectionString=\"" +
                CnnStringProvider.EncryptCnnString(CnnString, "clave", folder, out key) + "\" /></connectionStrings><appSettings><add key=\"Otro\" value=\"x\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(folder, "answer-014.sh"), Answer);

            ProcessStartInfo start = new ProcessStartInfo("setsid", "xvfb-run -a bash \"" + Path.Combine(folder, "answer-014.sh") + "\" \"" + config + "\" \"" + Path.Combine(folder, "probar.txt") + "\"") { UseShellExecute = false, WorkingDirectory = Exe };
            start.EnvironmentVariables["HOME"] = Directory.CreateDirectory(Path.Combine(folder, "home", "Desktop")).Parent.FullName;
            using (Process process = Process.Start(start))
                if (!process.WaitForExit(90000))
                    using (Process kill = Process.Start(new ProcessStartInfo("kill", "-TERM -- -" + process.Id) { UseShellExecute = false }))
                        kill.WaitForExit();

            XmlDocument doc = new XmlDocument();
            doc.Load(config);
            Assert.Equal("x", doc.SelectSingleNode("//appSettings/add[@key='Otro']/@value").Value);
            Assert.Equal("nueva1", CnnStringProvider.DecryptString(doc.SelectSingleNode("//appSettings/add[@key='CnnKeyEncripted']/@value").Value));
        }
    }
}
