using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace Elrevio.LorneZa.Helpers.Data
{
    /// <summary>
    /// Runs the suite's stored procedures and queries on SQL Server. A database is named by its
    /// EService (connection string from the registry), by a connection string, or left out (the
    /// Jalrevik service). Procedure arguments are positional: they take the procedure's parameters in
    /// the procedure's order. A returned reader closes its connection when it is closed.
    /// </summary>
    public static class DataHelper
    {
        private const EService DefaultService = EService.Jalrevik;

        #region Connection strings

        /// <summary>The SqlClient connection string of a registry data service.</summary>
        public static string GetConnectionStringNet(string pszService)
        {
            string szCnnString = JALREVIK.BPMSuite.Common.ObdaTix.Engine.GetCnnString(pszService);
            // The registry string leads with the OLE DB "Provider=...;" segment, which SqlClient rejects.
            if (szCnnString.TrimStart().StartsWith("provider", StringComparison.OrdinalIgnoreCase))
                szCnnString = szCnnString.Remove(0, szCnnString.IndexOf(';') + 1);
            return szCnnString;
        }

        public static string GetConnectionString(EService pService)
        {
            return GetConnectionStringNet(pService.ToString());
        }

        #endregion

        #region DataSet

        public static DataSet SPExecuteDataSet(EService pService, string pszProcedure, params object[] poValues)
        {
            return SPExecuteDataSet(GetConnectionString(pService), pszProcedure, poValues);
        }

        public static DataSet SPExecuteDataSet(string pszCnnString, string pszProcedure, params object[] poValues)
        {
            return new SqlDatabase(pszCnnString).ExecuteDataSet(pszProcedure, poValues);
        }

        public static DataSet SPExecuteDataSet(string pszProcedure, params object[] poValues)
        {
            return SPExecuteDataSet(DefaultService, pszProcedure, poValues);
        }

        public static DataSet QRYExecuteDataSet(string pszCnnString, string pszQuery)
        {
            return new SqlDatabase(pszCnnString).ExecuteDataSet(CommandType.Text, pszQuery);
        }

        #endregion

        #region DataReader

        public static IDataReader SPExecuteDataReader(EService pService, string pszProcedure, params object[] poValues)
        {
            return SPExecuteDataReader(GetConnectionString(pService), pszProcedure, poValues);
        }

        public static IDataReader SPExecuteDataReader(string pszCnnString, string pszProcedure, params object[] poValues)
        {
            return new SqlDatabase(pszCnnString).ExecuteReader(pszProcedure, poValues);
        }

        public static IDataReader SPExecuteDataReader(string pszProcedure, params object[] poValues)
        {
            return SPExecuteDataReader(DefaultService, pszProcedure, poValues);
        }

        public static IDataReader QRYExecuteDataReader(string pszCnnString, string pszQuery)
        {
            return new SqlDatabase(pszCnnString).ExecuteReader(CommandType.Text, pszQuery);
        }

        #endregion

        #region NonQuery

        /// <summary>Returns the number of rows the procedure changed.</summary>
        public static int SPExecuteNonQuery(EService pService, string pszProcedure, params object[] poValues)
        {
            return SPExecuteNonQuery(GetConnectionString(pService), pszProcedure, poValues);
        }

        public static int SPExecuteNonQuery(string pszCnnString, string pszProcedure, params object[] poValues)
        {
            return new SqlDatabase(pszCnnString).ExecuteNonQuery(pszProcedure, poValues);
        }

        public static int SPExecuteNonQuery(string pszProcedure, params object[] poValues)
        {
            return SPExecuteNonQuery(DefaultService, pszProcedure, poValues);
        }

        #endregion
    }
}
