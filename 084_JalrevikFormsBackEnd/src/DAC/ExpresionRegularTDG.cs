/*
 * Reads and writes regular-expression rows, each with a Nombre and an Expresion, through stored
 * procedures whose names start with ExpresionRegular_. Every method opens its own SqlDatabase from
 * the decrypted "DefaultConnectionString" and keeps no state between calls. The single-row methods
 * bind typed parameters, and Insert returns the new id through an output parameter. The batch
 * methods write every value into one text command of Exec statements.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.BackEnd.BE;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Jalrevik.Forms.Utils.Encrypter;

namespace Jalrevik.Forms.BackEnd.DAC
{
    public class ExpresionRegularTDG : TableDataGateway
    {
        /// <summary>
        /// Inserts one row through ExpresionRegular_i and stores the id from the output parameter
        /// in pExpresionRegularBE.IdExpresionRegular.
        /// </summary>
        public static void Insert(ExpresionRegularBE pExpresionRegularBE)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_i"))
            {
            
                // The output parameter is declared before execution, with a size of 4 bytes to
                // match Int32.
                database.AddOutParameter(cmd, "IdExpresionRegular", System.Data.DbType.Int32, 4);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pExpresionRegularBE.Nombre);
                database.AddInParameter(cmd, "Expresion", System.Data.DbType.String, pExpresionRegularBE.Expresion);
                database.ExecuteNonQuery(cmd);
                // Read after execution and cast directly to int, so this relies on the procedure
                // assigning the output.
                pExpresionRegularBE.IdExpresionRegular = (int)database.GetParameterValue(cmd, "IdExpresionRegular");
            }
        }

        /// <summary>
        /// Joins one " Exec ExpresionRegular_i ..." statement per item, separated by semicolons,
        /// and runs them together. The ids created are not read back into the entities.
        /// </summary>
        public static void InsertBatch(ExpresionRegularList pExpresionRegularList)
        {
            System.Text.StringBuilder strExpresionRegular = new System.Text.StringBuilder();
            Database database = null;
            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));

            foreach (ExpresionRegularBE pExpresionRegularBE in pExpresionRegularList)
            {
                strExpresionRegular.Append(" Exec ExpresionRegular_i ");
                // The id is passed first by position. A missing or negative id is sent as NULL.
                if(!pExpresionRegularBE.IdExpresionRegular.HasValue || pExpresionRegularBE.IdExpresionRegular < 0)
                    strExpresionRegular.Append("NULL");
                else
                    strExpresionRegular.Append(pExpresionRegularBE.IdExpresionRegular);
                
                strExpresionRegular.Append(",");
                strExpresionRegular.Append("@Nombre = ");

                if (pExpresionRegularBE.Nombre != null)
                {
                    strExpresionRegular.Append("'" + pExpresionRegularBE.Nombre.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strExpresionRegular.Append("NULL");
                }

                strExpresionRegular.Append(",");
                strExpresionRegular.Append("@Expresion = ");

                // Single quotes are removed before quoting. For example, a pattern [^'] is sent as
                // '[^]', so an expression that contains a quote reaches the procedure changed.
                if (pExpresionRegularBE.Expresion != null)
                {
                    strExpresionRegular.Append("'" + pExpresionRegularBE.Expresion.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strExpresionRegular.Append("NULL");
                }

                strExpresionRegular.Append(";");

            }

            DbCommand dbCmd = database.GetSqlStringCommand(strExpresionRegular.ToString());
            dbCmd.CommandType = CommandType.Text;
            // An empty list produces empty text, so nothing is sent to the server.
            if (strExpresionRegular.Length > 0)
            {
                database.ExecuteNonQuery(dbCmd);
            }
            // Closes the command's connection only if one is attached.
            if (dbCmd.Connection != null)
                dbCmd.Connection.Close();
        }

        /// <summary>
        /// Updates Nombre and Expresion for the row identified by IdExpresionRegular through
        /// ExpresionRegular_u.
        /// </summary>
        public static void Update(ExpresionRegularBE pExpresionRegularBE)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_u"))
            {
            
                database.AddInParameter(cmd, "IdExpresionRegular", System.Data.DbType.Int32, pExpresionRegularBE.IdExpresionRegular);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pExpresionRegularBE.Nombre);
                database.AddInParameter(cmd, "Expresion", System.Data.DbType.String, pExpresionRegularBE.Expresion);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Batch form of Update with the same positional id, quote stripping and NULL rules as
        /// InsertBatch, sent as one text command.
        /// </summary>
        public static void UpdateBatch(ExpresionRegularList pExpresionRegularList)
        {
            System.Text.StringBuilder strExpresionRegular = new System.Text.StringBuilder();
            Database database = null;
            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));

            foreach (ExpresionRegularBE pExpresionRegularBE in pExpresionRegularList)
            {
                strExpresionRegular.Append(" Exec ExpresionRegular_u ");
                if (!pExpresionRegularBE.IdExpresionRegular.HasValue || pExpresionRegularBE.IdExpresionRegular < 0)
                    strExpresionRegular.Append("NULL");
                else
                    strExpresionRegular.Append(pExpresionRegularBE.IdExpresionRegular);

                strExpresionRegular.Append(",");
                strExpresionRegular.Append("@Nombre = ");

                if (pExpresionRegularBE.Nombre != null)
                {
                    strExpresionRegular.Append("'" + pExpresionRegularBE.Nombre.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strExpresionRegular.Append("NULL");
                }

                strExpresionRegular.Append(",");
                strExpresionRegular.Append("@Expresion = ");

                if (pExpresionRegularBE.Expresion != null)
                {
                    strExpresionRegular.Append("'" + pExpresionRegularBE.Expresion.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strExpresionRegular.Append("NULL");
                }

                strExpresionRegular.Append(";");

            }

            DbCommand dbCmd = database.GetSqlStringCommand(strExpresionRegular.ToString());
            dbCmd.CommandType = CommandType.Text;
            if (strExpresionRegular.Length > 0)
            {
                database.ExecuteNonQuery(dbCmd);
            }
            if (dbCmd.Connection != null)
                dbCmd.Connection.Close();
        }

        /// <summary>
        /// Runs ExpresionRegular_d for the given id and reports nothing back.
        /// </summary>
        public static void Delete(int pIdExpresionRegular)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_d"))
            {
            
                database.AddInParameter(cmd, "IdExpresionRegular", System.Data.DbType.Int32, pIdExpresionRegular);                                                 
                database.ExecuteNonQuery(cmd);
            }
        }
               
        /// <summary>
        /// Returns every row that ExpresionRegular_s selects, loaded into a DataSet that outlives
        /// the disposed command.
        /// </summary>
        public static DataSet GetAll()
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_s"))
            {               
                return database.ExecuteDataSet(cmd);
            }
        }
        
        /// <summary>
        /// All three fields go to ExpresionRegular_g, and how they filter the rows is decided
        /// inside the procedure.
        /// </summary>
        public static DataSet GetByParam(ExpresionRegularBE pExpresionRegularBE)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_g"))
            {            
                database.AddInParameter(cmd, "IdExpresionRegular", System.Data.DbType.Int32, pExpresionRegularBE.IdExpresionRegular);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pExpresionRegularBE.Nombre);
                database.AddInParameter(cmd, "Expresion", System.Data.DbType.String, pExpresionRegularBE.Expresion);
                return database.ExecuteDataSet(cmd);
            }
        }
        
        /// <summary>
        /// Page number and size are passed through unchanged to ExpresionRegular_sp, which
        /// interprets them.
        /// </summary>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("ExpresionRegular_sp"))
            {
            
                database.AddInParameter(cmd, "PageNum", DbType.Int32, pPageNum);
                database.AddInParameter(cmd, "PageSize", DbType.Int32, pPageSize);
                return database.ExecuteDataSet(cmd);
            }
        }
        
    }
}
