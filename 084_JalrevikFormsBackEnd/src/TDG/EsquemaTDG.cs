/*
 * Lists the user databases on the server that a given connection string points to, returning an
 * open data reader with one DATABASE_NAME column sorted by name.
 */
using System.Data;
using System.Linq;
using System.Text;
using Elrevio.Framework.Bases.BackEnd;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Data.SqlClient;
using Jalrevik.Forms.Utils.Encrypter;
using Jalrevik.Forms.BackEnd.BE;

namespace Jalrevik.Forms.BackEnd.TDG
{
    /// <summary>
    /// Represents the TDG for Esquema
    /// </summary>
    public class EsquemaTDG: TableDataGateway
    {
       #region public

       public static IDataReader GetBasesDeDatos(string pszConnectionString)
        {
            Database dtb = null;
            dtb = new SqlDatabase(pszConnectionString); DbCommand cmd = null;
            
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT DATABASE_NAME = s_mf.name");
            sb.AppendLine();
            sb.Append("FROM sysdatabases s_mf");
            sb.AppendLine();
            sb.Append("WHERE ");
            sb.AppendLine();
            // has_dbaccess keeps only the databases the current login can open, and the next
            // condition drops the four system databases.
            sb.Append("has_dbaccess(db_name(s_mf.dbid)) = 1");
            sb.AppendLine();
            sb.Append("And s_mf.name not in('master','msdb','tempdb','model')");
            sb.AppendLine();
            sb.Append("ORDER by 1");

            using (cmd = dtb.GetSqlStringCommand(sb.ToString()))
            {                
                // The reader is handed back open; the caller reads it and disposes it when done.
                return dtb.ExecuteReader(cmd);
            }
        }

       #endregion
    }
}
