/*
 * Maps OrigenDeDatosTablaBE entities, which carry IdOrigenDeDatosTabla, IdOrigenDeDatos and
 * NombreTabla, to and from SQL Server through the OrigenDeDatosTabla_ stored procedures. Each
 * static method opens its own SqlDatabase from the connection string CnnStringProvider returns for
 * DefaultConnectionString, so calls share no state and can run in any order. The single-row
 * methods bind the three fields as typed parameters. The batch methods join one Exec statement per
 * entity into a single text command, writing the integer IdOrigenDeDatos in as a literal and
 * binding NombreTabla as a numbered parameter. Only Insert writes back into its argument, setting
 * the generated IdOrigenDeDatosTabla.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.Utils.Encrypter;

/// <summary>
/// Jalrevik.Forms.BackEnd.DAC
/// </summary>
namespace Jalrevik.Forms.BackEnd.DAC
{
    public class OrigenDeDatosTablaTDG: Elrevio.Framework.Bases.BackEnd.TableDataGateway
    {

        #region Methods 

        /// <summary>
        /// Creates one row through OrigenDeDatosTabla_i. IdOrigenDeDatosTabla is output only, so a
        /// value already on the entity is not sent, and it is replaced by the procedure's key once
        /// the call returns.
        /// </summary>
        public static void Insert(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            using( dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_i"))
            {
                db.AddOutParameter(dbCommand, "IdOrigenDeDatosTabla", DbType.Int32, 4);
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosTablaBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "NombreTabla", DbType.String, pOrigenDeDatosTablaBE.NombreTabla);
                
                db.ExecuteNonQuery(dbCommand);

                
                // Read only after execution, when the output value is available; if
                // ExecuteNonQuery throws, this line is never reached and the entity keeps its old
                // id.
                pOrigenDeDatosTablaBE.IdOrigenDeDatosTabla=(System.Int32?) db.GetParameterValue(dbCommand, "IdOrigenDeDatosTabla");
            }
        }

        /// <summary>
        /// Builds one SQL text holding a statement for each list item and runs it in a single call;
        /// generated keys are not read back into the entities.
        /// </summary>
        public static void InsertBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
        {
            StringBuilder sb = new StringBuilder();
            // Count names the next placeholder, so NombreTabla values become @p0, @p1, @p2 in list
            // order for three named entities. An entity with a null name writes NULL and does not
            // advance the count.
            List<Tuple<string, DbType, object>> parametros = new List<Tuple<string, DbType, object>>();
            Database db = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );

            foreach ( OrigenDeDatosTablaBE oOrigenDeDatosTablaBE in pOrigenDeDatosTablaList )
            {
                sb.Append(" Exec OrigenDeDatosTabla_i ");

                // The first argument is positional: NULL for a null or negative id, otherwise the
                // number written as text.
                if(oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla == null || oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla<0)
                       sb.Append("NULL");
                    else
                        sb.Append(oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla);

                sb.Append(",");

                sb.Append("@IdOrigenDeDatos = ");
                // The foreign key is written in as a literal, and a null becomes NULL.
                if (oOrigenDeDatosTablaBE.IdOrigenDeDatos !=null)
                    {
                        sb.Append(oOrigenDeDatosTablaBE.IdOrigenDeDatos);
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@NombreTabla = ");
                if (oOrigenDeDatosTablaBE.NombreTabla != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosTablaBE.NombreTabla.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(";");
            }

            
            // An empty list builds no text, so no command is created or run.
            if ( sb.Length > 0 )
            {
                using ( DbCommand dbcommand = db.GetSqlStringCommand( sb.ToString() ) )
                {
                    dbcommand.CommandType=CommandType.Text;
                    foreach ( Tuple<string, DbType, object> parametro in parametros )
                        db.AddInParameter(dbcommand, parametro.Item1, parametro.Item2, parametro.Item3);
                    db.ExecuteNonQuery( dbcommand );
                    dbcommand.Connection.Close();
                }
            }
        }
        /// <summary>
        /// Changes the row keyed by IdOrigenDeDatosTabla through OrigenDeDatosTabla_u, sending all
        /// three fields even when they are null.
        /// </summary>
        public static void Update(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            using( dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_u"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatosTabla", DbType.Int32, pOrigenDeDatosTablaBE.IdOrigenDeDatosTabla);
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosTablaBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "NombreTabla", DbType.String, pOrigenDeDatosTablaBE.NombreTabla);
                
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Mirrors InsertBatch with OrigenDeDatosTabla_u; the positional first argument is the key
        /// of the row each statement updates, and it is NULL for a null or negative id.
        /// </summary>
        public static void UpdateBatch(OrigenDeDatosTablaList pOrigenDeDatosTablaList)
        {
            StringBuilder sb = new StringBuilder();
            List<Tuple<string, DbType, object>> parametros = new List<Tuple<string, DbType, object>>();
            Database db = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );

            foreach ( OrigenDeDatosTablaBE oOrigenDeDatosTablaBE in pOrigenDeDatosTablaList )
            {
                sb.Append(" Exec OrigenDeDatosTabla_u ");

                if(oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla == null || oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla<0)
                       sb.Append("NULL");
                    else
                        sb.Append(oOrigenDeDatosTablaBE.IdOrigenDeDatosTabla);

                sb.Append(",");

                sb.Append("@IdOrigenDeDatos = ");
                if (oOrigenDeDatosTablaBE.IdOrigenDeDatos !=null)
                    {
                        sb.Append(oOrigenDeDatosTablaBE.IdOrigenDeDatos);
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@NombreTabla = ");
                if (oOrigenDeDatosTablaBE.NombreTabla != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosTablaBE.NombreTabla.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(";");
            }

            
            if ( sb.Length > 0 )
            {
                using ( DbCommand dbcommand = db.GetSqlStringCommand( sb.ToString() ) )
                {
                    dbcommand.CommandType=CommandType.Text;
                    foreach ( Tuple<string, DbType, object> parametro in parametros )
                        db.AddInParameter(dbcommand, parametro.Item1, parametro.Item2, parametro.Item3);
                    // A single call runs every statement of the batch.
                    db.ExecuteNonQuery( dbcommand );
                    dbcommand.Connection.Close();
                }
            }
        }
        /// <summary>
        /// Deletes by key through OrigenDeDatosTabla_d, with no range check on the id.
        /// </summary>
        public static void Delete(int pIdOrigenDeDatosTabla)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_d"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatosTabla", DbType.Int32, pIdOrigenDeDatosTabla);
                db.ExecuteNonQuery(dbCommand);
            }
        }
       
         /// <summary>
         /// Loads all rows from OrigenDeDatosTabla_s into a DataSet before the command is disposed.
         /// </summary>
         public static DataSet GetAll()
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_s"))
            {
                return db.ExecuteDataSet(dbCommand);
            }
        }

        /// <summary>
        /// Sends the entity's three fields, nulls included, to OrigenDeDatosTabla_g; the procedure
        /// does the filtering.
        /// </summary>
        public static DataSet GetByParam(OrigenDeDatosTablaBE pOrigenDeDatosTablaBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_g"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatosTabla", DbType.Int32, pOrigenDeDatosTablaBE.IdOrigenDeDatosTabla);
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosTablaBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "NombreTabla", DbType.String, pOrigenDeDatosTablaBE.NombreTabla);
                return db.ExecuteDataSet(dbCommand);
            }
        }

        /// <summary>
        /// Devuelve un dataset con filas paginadas de la tabla.
        /// </summary>
        /// <param name="pPageNum">Indica qué número de página se quiere retornar.</param>
        /// <param name="pPageSize">Indica el tamaño de página.</param>
        /// <returns>Dataset con filas paginadas de la tabla.</returns>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            // Forwards the page number and page size unchecked to OrigenDeDatosTabla_sp, which
            // does the paging.
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatosTabla_sp"))
            {
                db.AddInParameter(dbCommand, "PageNum", DbType.Int32, pPageNum);
                db.AddInParameter(dbCommand, "PageSize", DbType.Int32, pPageSize);
                return db.ExecuteDataSet(dbCommand);
            }
        }
        
        #endregion Methods 
    }
    
}
