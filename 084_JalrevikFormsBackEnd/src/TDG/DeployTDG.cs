/*
 * Runs caller-supplied SQL text against a caller-supplied connection string and returns the first
 * column of the first row as text.
 */
using System.Data;
using Elrevio.Framework.Bases.BackEnd;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data.SqlClient;
using Jalrevik.Forms.Utils.Encrypter;

namespace Jalrevik.Forms.BackEnd.TDG
{
    public class DeployTDG
    {


        public static string GetBEClassDefinition(string pConnectionStringTargetDB, string pSqlQuery)
        {
            string strResult=string.Empty;
            object val;
            Database dtb;
            dtb = new SqlDatabase(pConnectionStringTargetDB);
            val = dtb.ExecuteScalar(System.Data.CommandType.Text, pSqlQuery);
            // No row gives null, and a SQL NULL gives DBNull, whose ToString is empty, so both
            // cases return an empty string.
            if (val != null)
            {
                strResult = val.ToString();
            }
            return strResult;
        }
    }
}
