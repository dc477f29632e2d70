/*
 * Maps OrigenDeDatosBE entities to and from SQL Server through stored procedures named
 * OrigenDeDatos_ plus a suffix per operation: _i insert, _u update, _d delete, _s all rows, _g
 * filtered rows, _sp one page. Each static method builds its own SqlDatabase from the connection
 * string CnnStringProvider returns for the key DefaultConnectionString, so calls share no state
 * and need no particular order. The single-row methods bind each field of the entity as a typed
 * procedure parameter. The two batch methods instead join one Exec statement per entity into a
 * single text command, writing numbers and flags in as literals and binding strings as numbered
 * parameters. Insert is the only method that writes back into its argument, copying in the
 * generated key from an output parameter.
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
    /// <summary>
    /// The class declares no fields and every member is static, so nothing carries over from one
    /// call to the next.
    /// </summary>
    public class OrigenDeDatosTDG: Elrevio.Framework.Bases.BackEnd.TableDataGateway
    {

        #region Methods 

        /// <summary>
        /// Inserts one row through OrigenDeDatos_i. IdOrigenDeDatos is declared output only, so any
        /// value already on the entity is not sent, and it is overwritten with the procedure's key
        /// once the call returns.
        /// </summary>
        public static void Insert(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            using( dbCommand = db.GetStoredProcCommand("OrigenDeDatos_i"))
            {
                // Declared with size 4, the byte width of Int32, and with no input value.
                db.AddOutParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, 4);
                db.AddInParameter(dbCommand, "IdProyecto", DbType.Int32, pOrigenDeDatosBE.IdProyecto);
                db.AddInParameter(dbCommand, "Servidor", DbType.String, pOrigenDeDatosBE.Servidor);
                db.AddInParameter(dbCommand, "UsaSeguridadIntegrada", DbType.Boolean, pOrigenDeDatosBE.UsaSeguridadIntegrada);
                db.AddInParameter(dbCommand, "Usuario", DbType.String, pOrigenDeDatosBE.Usuario);
                db.AddInParameter(dbCommand, "Password", DbType.String, pOrigenDeDatosBE.Password);
                db.AddInParameter(dbCommand, "NombreBaseDeDatos", DbType.String, pOrigenDeDatosBE.NombreBaseDeDatos);
                db.AddInParameter(dbCommand, "Observaciones", DbType.String, pOrigenDeDatosBE.Observaciones);
                
                db.ExecuteNonQuery(dbCommand);

                
                // Read only after ExecuteNonQuery returns, because that is when the output value
                // is available; if the call throws, this line is never reached and the entity
                // keeps its previous id.
                pOrigenDeDatosBE.IdOrigenDeDatos=(System.Int32?) db.GetParameterValue(dbCommand, "IdOrigenDeDatos");
            }
        }

        /// <summary>
        /// Sends the whole list as one SQL text of Exec OrigenDeDatos_i statements in a single
        /// call. Unlike Insert it reads no generated keys back, so every entity's IdOrigenDeDatos
        /// stays as it was.
        /// </summary>
        public static void InsertBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            StringBuilder sb = new StringBuilder();
            // Holds name, type and value for each bound string, in the order the placeholders
            // appear in the text. Its Count doubles as the next placeholder number, so names run
            // p0, p1, and so on across all entities and never repeat within one batch.
            List<Tuple<string, DbType, object>> parametros = new List<Tuple<string, DbType, object>>();
            Database db = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );

            foreach ( OrigenDeDatosBE oOrigenDeDatosBE in pOrigenDeDatosList )
            {
                // The leading space and the closing semicolon separate statements; two entities
                // give " Exec OrigenDeDatos_i NULL,@IdProyecto = 3,...; Exec OrigenDeDatos_i
                // ...;".
                sb.Append(" Exec OrigenDeDatos_i ");

                // The first argument is positional and fills whichever parameter the procedure
                // declares first. A null or negative id is sent as NULL, and any other value as
                // its digits.
                if(oOrigenDeDatosBE.IdOrigenDeDatos == null || oOrigenDeDatosBE.IdOrigenDeDatos<0)
                       sb.Append("NULL");
                    else
                        sb.Append(oOrigenDeDatosBE.IdOrigenDeDatos);

                sb.Append(",");

                // Integer ids are written straight into the text as literals rather than bound as
                // parameters, and a null becomes the keyword NULL.
                sb.Append("@IdProyecto = ");
                if (oOrigenDeDatosBE.IdProyecto !=null)
                    {
                        sb.Append(oOrigenDeDatosBE.IdProyecto);
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@Servidor = ");
                if (oOrigenDeDatosBE.Servidor != null)
                    {
                        // The placeholder name is built from Count before Add increments it, so
                        // the text and the bound parameter agree. If the first entity has Servidor
                        // and Usuario set, Servidor becomes @p0 and Usuario @p1, while a null
                        // field writes NULL and does not advance the count.
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Servidor.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                 sb.Append("@UsaSeguridadIntegrada = ");
                if (oOrigenDeDatosBE.UsaSeguridadIntegrada !=null)
                    {
                        // The nullable flag becomes the bit literal 1 for true, 0 for false, and
                        // NULL when unset.
                        sb.Append( (oOrigenDeDatosBE.UsaSeguridadIntegrada==true ? "1" : "0") );
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@Usuario = ");
                if (oOrigenDeDatosBE.Usuario != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Usuario.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@Password = ");
                if (oOrigenDeDatosBE.Password != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        // The password follows the same rule as the other strings: bound as a
                        // parameter.
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Password.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@NombreBaseDeDatos = ");
                if (oOrigenDeDatosBE.NombreBaseDeDatos != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.NombreBaseDeDatos.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@Observaciones = ");
                if (oOrigenDeDatosBE.Observaciones != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Observaciones.ToString()));
                    }
                    else
                        sb.Append("NULL");
                // Ends this entity's statement; no comma follows the last argument.
                sb.Append(";");
            }

            
            // An empty list leaves the builder empty, so only the SqlDatabase object is created
            // and nothing is sent to the server.
            if ( sb.Length > 0 )
            {
                using ( DbCommand dbcommand = db.GetSqlStringCommand( sb.ToString() ) )
                {
                    dbcommand.CommandType=CommandType.Text;
                    // Parameters are added after the text is set. Each name matches a placeholder
                    // already written in the text, and the strings travel as DbType.String values,
                    // so they are never quoted into the SQL.
                    foreach ( Tuple<string, DbType, object> parametro in parametros )
                        db.AddInParameter(dbcommand, parametro.Item1, parametro.Item2, parametro.Item3);
                    // Every statement in the list runs in this one ExecuteNonQuery, which costs
                    // one round trip however many entities there are.
                    db.ExecuteNonQuery( dbcommand );
                    dbcommand.Connection.Close();
                }
            }
        }
        /// <summary>
        /// Changes the row keyed by pOrigenDeDatosBE.IdOrigenDeDatos through OrigenDeDatos_u,
        /// sending every field, null ones included; nothing is written back to the entity.
        /// </summary>
        public static void Update(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            using( dbCommand = db.GetStoredProcCommand("OrigenDeDatos_u"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "IdProyecto", DbType.Int32, pOrigenDeDatosBE.IdProyecto);
                db.AddInParameter(dbCommand, "Servidor", DbType.String, pOrigenDeDatosBE.Servidor);
                db.AddInParameter(dbCommand, "UsaSeguridadIntegrada", DbType.Boolean, pOrigenDeDatosBE.UsaSeguridadIntegrada);
                db.AddInParameter(dbCommand, "Usuario", DbType.String, pOrigenDeDatosBE.Usuario);
                db.AddInParameter(dbCommand, "Password", DbType.String, pOrigenDeDatosBE.Password);
                db.AddInParameter(dbCommand, "NombreBaseDeDatos", DbType.String, pOrigenDeDatosBE.NombreBaseDeDatos);
                db.AddInParameter(dbCommand, "Observaciones", DbType.String, pOrigenDeDatosBE.Observaciones);
                
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Uses the same text-building scheme as InsertBatch, but each statement calls
        /// OrigenDeDatos_u, so the positional first argument carries the key of the row to change.
        /// An entity with a null or negative id sends NULL in that place.
        /// </summary>
        public static void UpdateBatch(OrigenDeDatosList pOrigenDeDatosList)
        {
            StringBuilder sb = new StringBuilder();
            List<Tuple<string, DbType, object>> parametros = new List<Tuple<string, DbType, object>>();
            Database db = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );

            foreach ( OrigenDeDatosBE oOrigenDeDatosBE in pOrigenDeDatosList )
            {
                sb.Append(" Exec OrigenDeDatos_u ");

                // As in InsertBatch, the id is checked only for null or a negative value before it
                // is written as a literal.
                if(oOrigenDeDatosBE.IdOrigenDeDatos == null || oOrigenDeDatosBE.IdOrigenDeDatos<0)
                       sb.Append("NULL");
                    else
                        sb.Append(oOrigenDeDatosBE.IdOrigenDeDatos);

                sb.Append(",");

                sb.Append("@IdProyecto = ");
                if (oOrigenDeDatosBE.IdProyecto !=null)
                    {
                        sb.Append(oOrigenDeDatosBE.IdProyecto);
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@Servidor = ");
                if (oOrigenDeDatosBE.Servidor != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Servidor.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                 sb.Append("@UsaSeguridadIntegrada = ");
                if (oOrigenDeDatosBE.UsaSeguridadIntegrada !=null)
                    {
                        sb.Append( (oOrigenDeDatosBE.UsaSeguridadIntegrada==true ? "1" : "0") );
                    }
                    else
                        sb.Append("NULL");

               sb.Append(",");

                sb.Append("@Usuario = ");
                if (oOrigenDeDatosBE.Usuario != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Usuario.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@Password = ");
                if (oOrigenDeDatosBE.Password != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Password.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@NombreBaseDeDatos = ");
                if (oOrigenDeDatosBE.NombreBaseDeDatos != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.NombreBaseDeDatos.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(",");

                sb.Append("@Observaciones = ");
                if (oOrigenDeDatosBE.Observaciones != null)
                    {
                        sb.Append("@p" + parametros.Count);
                        parametros.Add(Tuple.Create("p" + parametros.Count, DbType.String, (object)oOrigenDeDatosBE.Observaciones.ToString()));
                    }
                    else
                        sb.Append("NULL");
                sb.Append(";");
            }

            
            // Skipped for an empty list, so no command is created or run.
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
        /// Removes one row by key through OrigenDeDatos_d. The id is passed unchecked, so zero or
        /// negative values reach the procedure as given.
        /// </summary>
        public static void Delete(int pIdOrigenDeDatos)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatos_d"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pIdOrigenDeDatos);
                db.ExecuteNonQuery(dbCommand);
            }
        }
       
         /// <summary>
         /// Returns every row OrigenDeDatos_s yields. ExecuteDataSet loads the results fully before
         /// the using block disposes the command, so the DataSet stays usable after the method
         /// returns.
         /// </summary>
         public static DataSet GetAll()
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatos_s"))
            {
                return db.ExecuteDataSet(dbCommand);
            }
        }

        /// <summary>
        /// Passes all eight fields of the entity to OrigenDeDatos_g, null ones included; which of
        /// them act as filters is decided by the procedure, not here.
        /// </summary>
        public static DataSet GetByParam(OrigenDeDatosBE pOrigenDeDatosBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatos_g"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "IdProyecto", DbType.Int32, pOrigenDeDatosBE.IdProyecto);
                db.AddInParameter(dbCommand, "Servidor", DbType.String, pOrigenDeDatosBE.Servidor);
                db.AddInParameter(dbCommand, "UsaSeguridadIntegrada", DbType.Boolean, pOrigenDeDatosBE.UsaSeguridadIntegrada);
                db.AddInParameter(dbCommand, "Usuario", DbType.String, pOrigenDeDatosBE.Usuario);
                db.AddInParameter(dbCommand, "Password", DbType.String, pOrigenDeDatosBE.Password);
                db.AddInParameter(dbCommand, "NombreBaseDeDatos", DbType.String, pOrigenDeDatosBE.NombreBaseDeDatos);
                db.AddInParameter(dbCommand, "Observaciones", DbType.String, pOrigenDeDatosBE.Observaciones);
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
            // The page number and page size go to OrigenDeDatos_sp unchecked. The procedure does
            // the paging, so zero or negative values are left for it to handle.
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString") );
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatos_sp"))
            {
                db.AddInParameter(dbCommand, "PageNum", DbType.Int32, pPageNum);
                db.AddInParameter(dbCommand, "PageSize", DbType.Int32, pPageSize);
                return db.ExecuteDataSet(dbCommand);
            }
        }
        
        #endregion Methods 
    }
    
}
