using System.Diagnostics;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>Rows a test makes and removes, written with psql into a schema of the stand-in's PostgreSQL database.</summary>
    internal static class Postgres
    {
        public static string Run(string schema, string sql)
        {
            var start = new ProcessStartInfo("psql", "-h 127.0.0.1 -U enterprise -d enterprise -qAt -v ON_ERROR_STOP=1")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["PGPASSWORD"] = "enterprise";
            using (Process psql = Process.Start(start))
            {
                psql.StandardInput.Write("SET search_path TO " + schema + ";\n" + sql);
                psql.StandardInput.Close();
                string output = psql.StandardOutput.ReadToEnd();
                psql.WaitForExit();
                Assert.Equal(0, psql.ExitCode);
                return output.Trim();
            }
        }
    }
}
