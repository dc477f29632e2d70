using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Jalrevik.Forms.BackEnd.SVC.ServiceContracts;

namespace Enterprise.Tests.Forms
{
    /// <summary>
    /// The Forms sites as the README starts them (`bash sites.sh FormsSVC FormsV2`): 083's
    /// SingleService.svc at /JalrevikFormsSVC/ and 086 at /v2/ on 127.0.0.1, started once a run.
    /// </summary>
    public static class FormsSite
    {
        public const string SvcUrl = "http://127.0.0.1/JalrevikFormsSVC/ServiceImplementation/SingleService.svc";
        public const string V2Url = "http://127.0.0.1/v2/";
        private static bool started;

        // A process with an initial activity and a manual one on a profile's menu, and a user attribute.
        public const string Pbp =
            "<BPDefinition><JalrevikBPEngine><BusinessProcess><Activities>" +
            "<Activity><ActId>1</ActId><SubProId>0</SubProId><Type>I</Type><ExecutionType>A</ExecutionType><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Solicitud</Description><Default>1</Default></Language></Languages></Description><Events /></Activity>" +
            "<Activity><ActId>2</ActId><SubProId>0</SubProId><Type>A</Type><ExecutionType>M</ExecutionType><Description><Languages><Language><LanguageId>Spanish</LanguageId><Description>Aprobacion</Description><Default>1</Default></Language></Languages></Description><Events /></Activity>" +
            "</Activities><Attributes><Attribute><AtrId>NroCliente</AtrId><AtrInitialValue /><Description><Languages /></Description><Documentation><Languages /></Documentation></Attribute></Attributes>" +
            "<Profiles><Profile><MenuItems><MenuItem><Type>Activity</Type><BusinessProcessProperties><ActId>1</ActId></BusinessProcessProperties></MenuItem>" +
            "<MenuItem><Type>Activity</Type><BusinessProcessProperties><ActId>2</ActId></BusinessProcessProperties></MenuItem></MenuItems></Profile></Profiles>" +
            "</BusinessProcess></JalrevikBPEngine></BPDefinition>";

        /// <summary>
        /// A user's database on the SQL Server stand-in for the data-source jobs: FormsDestino with a
        /// keyed identity table and a view (made in its PostgreSQL schema).
        /// </summary>
        public static void TargetDatabase(string more = "")
        {
            ProcessStartInfo psi = new ProcessStartInfo("psql", "-h 127.0.0.1 -U enterprise -d enterprise -qAt -v ON_ERROR_STOP=1 -c \"" +
                "CREATE SCHEMA IF NOT EXISTS formsdestino; SET search_path TO formsdestino; " +
                "CREATE TABLE IF NOT EXISTS Cliente (IdCliente serial PRIMARY KEY, Nombre varchar(100) NOT NULL, Alta timestamp NULL); " +
                "CREATE OR REPLACE VIEW VClientes AS SELECT IdCliente, Nombre FROM Cliente; " + more + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["PGPASSWORD"] = "enterprise";
            psi.EnvironmentVariables["PGOPTIONS"] = "-c client_min_messages=warning";
            using (Process p = Process.Start(psi))
                p.WaitForExit();
        }


        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "sites.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static void Start()
        {
            lock (typeof(FormsSite))
            {
                if (started) return;
                Restart("FormsSVC FormsV2");
                started = true;
                // The sites' servers end with the test run.
                AppDomain.CurrentDomain.DomainUnload += (sender, e) => Stop();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Stop();
            }
        }

        /// <summary>Starts (or restarts) the named sites.</summary>
        public static void Restart(string names)
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", "sites.sh " + names) { WorkingDirectory = RepoRoot(), UseShellExecute = false }))
                p.WaitForExit();
        }

        private static void Stop()
        {
            foreach (string name in new[] { "FormsSVC", "FormsV2" })
            {
                try { Process.GetProcessById(int.Parse(File.ReadAllText("/tmp/jalrevik-site-" + name + ".pid").Trim())).Kill(); }
                catch (Exception) { }
            }
        }

        /// <summary>A basicHttpBinding client of SingleService.svc.</summary>
        public static ISingleService Client()
        {
            Start();
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = 67108864, SendTimeout = TimeSpan.FromMinutes(3) };
            return new ChannelFactory<ISingleService>(binding, new EndpointAddress(SvcUrl)).CreateChannel();
        }
    }
}
