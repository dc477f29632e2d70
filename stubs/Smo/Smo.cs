// Stand-in for SQL Server Management Objects (Microsoft.SqlServer.Management.Smo/.Common). The SMO
// packages served here take Microsoft.Data.SqlClient connections, while 015 (Deployer.BC.Engine
// RunSqlFiles) hands it a System.Data.SqlClient one, the client the SQL Server stand-in serves.
// It holds only what 015 calls: run a T-SQL script, split into its GO-separated batches, on an
// open connection; a failing batch stops the script with ExecutionFailureException.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private readonly SqlConnection connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            connection = sqlConnection;
        }

        public int ExecuteNonQuery(string sqlCommand)
        {
            int rows = 0;
            foreach (string batch in Batches(sqlCommand))
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand(batch, connection))
                    {
                        cmd.CommandTimeout = 0;
                        rows += Math.Max(0, cmd.ExecuteNonQuery());
                    }
                }
                catch (SqlException ex)
                {
                    throw new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", ex);
                }
            }
            return rows;
        }

        /// <summary>The script's batches: the text between lines holding only GO.</summary>
        internal static List<string> Batches(string script)
        {
            List<string> batches = new List<string>();
            StringBuilder current = new StringBuilder();
            foreach (string line in Regex.Split(script ?? string.Empty, "\r?\n"))
            {
                if (Regex.IsMatch(line, @"^\s*GO\s*(--.*)?$", RegexOptions.IgnoreCase))
                {
                    if (current.ToString().Trim().Length > 0) batches.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.AppendLine(line);
            }
            if (current.ToString().Trim().Length > 0) batches.Add(current.ToString());
            return batches;
        }
    }

    public class ExecutionFailureException : Exception
    {
        public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    public class Server
    {
        public Server(ServerConnection serverConnection)
        {
            ConnectionContext = serverConnection;
        }

        public ServerConnection ConnectionContext { get; private set; }
    }
}
