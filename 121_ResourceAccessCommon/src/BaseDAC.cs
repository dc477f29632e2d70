/*
 * Opens SQL Server connections for the SSO_SECURITY service, reading the connection string through
 * a Lazy on first use and reusing it afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Elrevio.LorneZa.Helpers.Data;

namespace ResourceAccess.Common
{
    /// <summary>
    /// Class with all generic methods
    /// </summary>
    public class BaseDAC
    {
        /// <summary>
        /// DB Connection
        /// </summary>
        static Lazy<string> cnnstring = new Lazy<string>(() => DataHelper.GetConnectionString(EService.SSO_SECURITY));

        public static IDbConnection GetConnection()
        {
            SqlConnection cnn = new SqlConnection(cnnstring.Value);
            // Opened before returning, so callers get a live connection and must dispose it.
            cnn.Open();
            return cnn;
        }
    }
}
