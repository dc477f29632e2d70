using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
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

        /// <summary>The first value the SQL gives on a database through the SQL Server stand-in, its values as parameters @p0, @p1, ...</summary>
        public static string Scalar(string database, string sql, params object[] values)
        {
            using (var cnn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=" + database + ";User ID=sa;Password=sa;"))
            using (var cmd = new SqlCommand(sql, cnn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cnn.Open();
                return Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
            }
        }
    }
}
