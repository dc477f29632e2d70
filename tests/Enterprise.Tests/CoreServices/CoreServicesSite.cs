using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Elrevio.LorneZa.Helpers.Data;
using JALREVIK.BPMSuite.Utils.Sessions;
using Xunit;

namespace Enterprise.Tests.CoreServices
{
    /// <summary>
    /// The core services web application (152) as `bash sites.sh CoreServices` serves it on
    /// 127.0.0.1/JalrevikCoreServices/; the site's fastcgi server is stopped when the tests end.
    /// </summary>
    public class CoreServicesSite : IDisposable
    {
        public const string Url = "http://127.0.0.1/JalrevikCoreServices/";

        public CoreServicesSite()
        {
            string szRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(szRoot, "sites.sh")))
                szRoot = Path.GetDirectoryName(szRoot.TrimEnd('/'));
            var oStart = Process.Start(new ProcessStartInfo("bash", "sites.sh CoreServices")
                { WorkingDirectory = szRoot, UseShellExecute = false });
            oStart.WaitForExit();
            Assert.Equal(0, oStart.ExitCode);
        }

        /// <summary>A channel of the contract to the site's .svc.</summary>
        public T Client<T>(string pszSvc)
        {
            var oBinding = new BasicHttpBinding { MaxReceivedMessageSize = 67108864, SendTimeout = TimeSpan.FromMinutes(3) };
            return new ChannelFactory<T>(oBinding, new EndpointAddress(Url + pszSvc)).CreateChannel();
        }

        /// <summary>A session of the user from this machine, as the login opens it (073).</summary>
        public static string Token(string pszUsrId)
        {
            var oSession = new SessionManager("127.0.0.1");
            Assert.True(oSession.CreateNewToken(pszUsrId), oSession.LastError);
            return oSession.Token;
        }

        /// <summary>Rows made for a test: SQL with its values as parameters, on a service's database.</summary>
        public static void Exec(EService pService, string pszSql, params object[] poValues)
        {
            Scalar(pService, pszSql, poValues);
        }

        /// <summary>The first value a query gives, its values as parameters.</summary>
        public static object Scalar(EService pService, string pszSql, params object[] poValues)
        {
            using (var oCnn = new SqlConnection(DataHelper.GetConnectionString(pService)))
            using (var oCmd = new SqlCommand(pszSql, oCnn))
            {
                for (int i = 0; i < poValues.Length; i++)
                    oCmd.Parameters.AddWithValue("@p" + i, poValues[i] ?? DBNull.Value);
                oCnn.Open();
                return oCmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            string szPid = "/tmp/jalrevik-site-CoreServices.pid";
            if (File.Exists(szPid))
                try { Process.GetProcessById(int.Parse(File.ReadAllText(szPid).Trim())).Kill(); } catch (Exception) { }
        }
    }

    [CollectionDefinition("CoreServicesSite")]
    public class CoreServicesSiteCollection : ICollectionFixture<CoreServicesSite> { }
}
