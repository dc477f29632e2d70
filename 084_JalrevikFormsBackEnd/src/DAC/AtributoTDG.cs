/*
 * Reads and writes attribute rows through SQL Server stored procedures whose names start with
 * Atributo_. Every method builds its own SqlDatabase from the decrypted "DefaultConnectionString",
 * so the methods keep no shared state and can be called in any order. The single-row methods bind
 * each AtributoBE field as a typed stored-procedure parameter. Insert also copies the id returned
 * in an output parameter back into the entity. The batch methods instead join one Exec statement
 * per list item into a single text command and run it in one ExecuteNonQuery, and the read methods
 * return whatever the procedure selects as a DataSet.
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
    /// <summary>
    /// All members are static, so callers use the gateway without creating an instance.
    /// </summary>
    public class AtributoTDG : TableDataGateway
    {
        /// <summary>
        /// Inserts one attribute through Atributo_i and writes the new id back into
        /// pAtributoBE.IdAtributo, so the caller's entity is changed in place.
        /// </summary>
        public static void Insert(AtributoBE pAtributoBE)
        {
            Database database = null;
            DbCommand cmd = null;

            // The connection string is looked up by key and decrypted on every call, and no
            // connection or database object is cached between calls.
            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_i"))
            {
            
            
                // The output parameter must be declared before execution so the procedure can fill
                // it. Its size of 4 bytes matches Int32.
                database.AddOutParameter(cmd, "IdAtributo", System.Data.DbType.Int32, 4);
                database.AddInParameter(cmd, "IdProceso", System.Data.DbType.Int32, pAtributoBE.IdProceso);
                database.AddInParameter(cmd, "IdOrigenDeDatosTabla", System.Data.DbType.Int32, pAtributoBE.IdOrigenDeDatosTabla);
                database.AddInParameter(cmd, "IdOrigenDeDatosVista", System.Data.DbType.Int32, pAtributoBE.IdOrigenDeDatosVista);
                database.AddInParameter(cmd, "IdAtributoRelacionado", System.Data.DbType.Int32, pAtributoBE.IdAtributoRelacionado);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pAtributoBE.Nombre);
                database.AddInParameter(cmd, "TipoAtributo", System.Data.DbType.String, pAtributoBE.TipoAtributo);
                database.AddInParameter(cmd, "TipoDeDato", System.Data.DbType.String, pAtributoBE.TipoDeDato);
                database.AddInParameter(cmd, "EsClavePrimaria", System.Data.DbType.Boolean, pAtributoBE.EsClavePrimaria);
                database.AddInParameter(cmd, "Identidad", System.Data.DbType.Boolean, pAtributoBE.Identidad);
                database.AddInParameter(cmd, "PermiteNulo", System.Data.DbType.Boolean, pAtributoBE.PermiteNulo);
                database.ExecuteNonQuery(cmd);
                // Read only after ExecuteNonQuery has run. The value is cast straight to int, so
                // this relies on the procedure always assigning the output.
                pAtributoBE.IdAtributo = (int)database.GetParameterValue(cmd, "IdAtributo");
            }
        }

        /// <summary>
        /// Builds one text batch with a " Exec Atributo_i ..." statement for each list item, in
        /// list order, and sends the whole batch in one round trip. No output parameter is used, so
        /// the ids created by the procedure are not copied back into the entities.
        /// </summary>
        public static void InsertBatch(AtributoList pAtributoList)
        {
            System.Text.StringBuilder strAtributo = new System.Text.StringBuilder();
            // View data source ids, bound as @IdOrigenDeDatosVista0, @IdOrigenDeDatosVista1, ...
            var vistas = new System.Collections.Generic.List<int>();
            Database database = null;
            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));

            foreach (AtributoBE pAtributoBE in pAtributoList)
            {
                strAtributo.Append(" Exec Atributo_i ");
                // The id is the first argument and is passed by position, before the named ones. A
                // missing or negative id is sent as NULL (-1 gives NULL, 12 gives 12).
                if(!pAtributoBE.IdAtributo.HasValue || pAtributoBE.IdAtributo < 0)
                    strAtributo.Append("NULL");
                else
                    strAtributo.Append(pAtributoBE.IdAtributo);

                strAtributo.Append(",");
                strAtributo.Append("@IdOrigenDeDatosVista = ");

                if (pAtributoBE.IdOrigenDeDatosVista.HasValue)
                {
                    // The view id is not written as a literal. It becomes a placeholder whose
                    // index is the number of view ids collected so far. For example, the first
                    // item with a view id 7 gets @IdOrigenDeDatosVista0, and 7 is stored at index
                    // 0 to be bound later.
                    strAtributo.Append("@IdOrigenDeDatosVista" + vistas.Count);
                    vistas.Add(pAtributoBE.IdOrigenDeDatosVista.Value);
                }
                else
                    strAtributo.Append("NULL");
                
                strAtributo.Append(",");
                strAtributo.Append("@IdProceso = ");

                // A nullable int with a value appends as its plain digits, so IdProceso 3 produces
                // "@IdProceso = 3".
                if (pAtributoBE.IdProceso.HasValue)                                
                    strAtributo.Append(pAtributoBE.IdProceso);                    
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@IdOrigenDeDatosTabla = ");

                if (pAtributoBE.IdOrigenDeDatosTabla.HasValue)
                    strAtributo.Append(pAtributoBE.IdOrigenDeDatosTabla);
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@IdAtributoRelacionado = ");

                if (pAtributoBE.IdAtributoRelacionado.HasValue)
                    strAtributo.Append(pAtributoBE.IdAtributoRelacionado);
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@Nombre = ");

                // Text values are wrapped in single quotes after every single quote inside them is
                // removed, so a name it's is sent as 'its'.
                if (pAtributoBE.Nombre != null)
                {
                    strAtributo.Append("'" + pAtributoBE.Nombre.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@TipoAtributo = ");

                if (pAtributoBE.TipoAtributo != null)
                {
                    strAtributo.Append("'" + pAtributoBE.TipoAtributo.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@TipoDeDato = ");

                if (pAtributoBE.TipoDeDato != null)
                {
                    strAtributo.Append("'" + pAtributoBE.TipoDeDato.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@EsClavePrimaria = ");

                // Nullable booleans become the bit literals 1 or 0. NULL is sent only when the
                // value is unset.
                if (pAtributoBE.EsClavePrimaria.HasValue)
                    strAtributo.Append((pAtributoBE.EsClavePrimaria == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@Identidad = ");

                if (pAtributoBE.Identidad.HasValue)
                    strAtributo.Append((pAtributoBE.Identidad == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@PermiteNulo = ");

                if (pAtributoBE.PermiteNulo.HasValue)
                    strAtributo.Append((pAtributoBE.PermiteNulo == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");


                // The semicolon ends each Exec so the statements can share one command text. A
                // full item reads like " Exec Atributo_i NULL,@IdOrigenDeDatosVista =
                // @IdOrigenDeDatosVista0,@IdProceso = 3,...,@PermiteNulo = 1;".
                strAtributo.Append(";");

            }

            DbCommand dbCmd = database.GetSqlStringCommand(strAtributo.ToString());
            dbCmd.CommandType = CommandType.Text;
            // The parameters are added after the command exists, with names built the same way as
            // the placeholders, so entry i of vistas binds to @IdOrigenDeDatosVistai.
            for (int i = 0; i < vistas.Count; i++)
                database.AddInParameter(dbCmd, "IdOrigenDeDatosVista" + i, DbType.Int32, vistas[i]);
            // An empty list leaves the builder empty, so nothing is executed even though a command
            // object was created.
            if (strAtributo.Length > 0)
            {
                database.ExecuteNonQuery(dbCmd);
            }
            // Closes the command's connection only if one is attached to it.
            if (dbCmd.Connection != null)
                dbCmd.Connection.Close();
        }

        /// <summary>
        /// Passes a table data-source id to Atributo_d_ByIdOrigenDeDatosTabla. The number of
        /// affected rows is not returned.
        /// </summary>
        public static void DeleteByIdTabla(int idOrigenDeDatosTabla)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_d_ByIdOrigenDeDatosTabla"))
            {
            
                database.AddInParameter(cmd, "IdOrigenDeDatosTabla", System.Data.DbType.Int32, idOrigenDeDatosTabla);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Sends the entity's fields to Atributo_u keyed by IdAtributo. Unlike Insert, no
        /// IdOrigenDeDatosVista parameter is bound here.
        /// </summary>
        public static void Update(AtributoBE pAtributoBE)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_u"))
            {
            
                database.AddInParameter(cmd, "IdAtributo", System.Data.DbType.Int32, pAtributoBE.IdAtributo);
                database.AddInParameter(cmd, "IdProceso", System.Data.DbType.Int32, pAtributoBE.IdProceso);
                database.AddInParameter(cmd, "IdOrigenDeDatosTabla", System.Data.DbType.Int32, pAtributoBE.IdOrigenDeDatosTabla);                
                database.AddInParameter(cmd, "IdAtributoRelacionado", System.Data.DbType.Int32, pAtributoBE.IdAtributoRelacionado);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pAtributoBE.Nombre);
                database.AddInParameter(cmd, "TipoAtributo", System.Data.DbType.String, pAtributoBE.TipoAtributo);
                database.AddInParameter(cmd, "TipoDeDato", System.Data.DbType.String, pAtributoBE.TipoDeDato);
                database.AddInParameter(cmd, "EsClavePrimaria", System.Data.DbType.Boolean, pAtributoBE.EsClavePrimaria);
                database.AddInParameter(cmd, "Identidad", System.Data.DbType.Boolean, pAtributoBE.Identidad);
                database.AddInParameter(cmd, "PermiteNulo", System.Data.DbType.Boolean, pAtributoBE.PermiteNulo);
                database.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Batch form of Update that builds one " Exec Atributo_u ..." statement for each item and
        /// runs them all in one ExecuteNonQuery. It has no view-id placeholder and binds no
        /// parameters; every value is written into the text.
        /// </summary>
        public static void UpdateBatch(AtributoList pAtributoList)
        {
            System.Text.StringBuilder strAtributo = new System.Text.StringBuilder();
            Database database = null;
            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));

            foreach (AtributoBE pAtributoBE in pAtributoList)
            {
                strAtributo.Append(" Exec Atributo_u ");
                // As in InsertBatch, the id goes first by position, and a missing or negative id
                // becomes NULL.
                if (!pAtributoBE.IdAtributo.HasValue || pAtributoBE.IdAtributo < 0)
                    strAtributo.Append("NULL");
                else
                    strAtributo.Append(pAtributoBE.IdAtributo);

                strAtributo.Append(",");
                strAtributo.Append("@IdProceso = ");

                if (pAtributoBE.IdProceso.HasValue)
                    strAtributo.Append(pAtributoBE.IdProceso);
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@IdOrigenDeDatosTabla = ");

                if (pAtributoBE.IdOrigenDeDatosTabla.HasValue)
                    strAtributo.Append(pAtributoBE.IdOrigenDeDatosTabla);
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@IdAtributoRelacionado = ");

                if (pAtributoBE.IdAtributoRelacionado.HasValue)
                    strAtributo.Append(pAtributoBE.IdAtributoRelacionado);
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@Nombre = ");

                if (pAtributoBE.Nombre != null)
                {
                    strAtributo.Append("'" + pAtributoBE.Nombre.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@TipoAtributo = ");

                if (pAtributoBE.TipoAtributo != null)
                {
                    strAtributo.Append("'" + pAtributoBE.TipoAtributo.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@TipoDeDato = ");

                if (pAtributoBE.TipoDeDato != null)
                {
                    strAtributo.Append("'" + pAtributoBE.TipoDeDato.ToString().Replace("'", "") + "'");
                }
                else
                {
                    strAtributo.Append("NULL");
                }

                strAtributo.Append(",");
                strAtributo.Append("@EsClavePrimaria = ");

                if (pAtributoBE.EsClavePrimaria.HasValue)
                    strAtributo.Append((pAtributoBE.EsClavePrimaria == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@Identidad = ");

                if (pAtributoBE.Identidad.HasValue)
                    strAtributo.Append((pAtributoBE.Identidad == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");

                strAtributo.Append(",");
                strAtributo.Append("@PermiteNulo = ");

                if (pAtributoBE.PermiteNulo.HasValue)
                    strAtributo.Append((pAtributoBE.PermiteNulo == true ? "1" : "0"));
                else
                    strAtributo.Append("NULL");


                strAtributo.Append(";");

            }

            DbCommand dbCmd = database.GetSqlStringCommand(strAtributo.ToString());
            dbCmd.CommandType = CommandType.Text;
            // An empty list produces empty text and is skipped. The quote stripping, 1/0 booleans
            // and NULL rules are the same as in InsertBatch.
            if (strAtributo.Length > 0)
            {
                database.ExecuteNonQuery(dbCmd);
            }
            if (dbCmd.Connection != null)
                dbCmd.Connection.Close();
        }

        /// <summary>
        /// Runs Atributo_d with the given id. Nothing is returned to show whether a row matched.
        /// </summary>
        public static void Delete(int pIdAtributo)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_d"))
            {
            
                database.AddInParameter(cmd, "IdAtributo", System.Data.DbType.Int32, pIdAtributo);                                                 
                database.ExecuteNonQuery(cmd);
            }
        }
               
        /// <summary>
        /// ExecuteDataSet fills an in-memory DataSet, so it stays usable after the using block
        /// disposes the command.
        /// </summary>
        public static DataSet GetAll()
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_s"))
            {               
                return database.ExecuteDataSet(cmd);
            }
        }
        
        /// <summary>
        /// Passes every field of pAtributoBE to Atributo_g. Which fields act as filters, and how
        /// nulls are treated, is decided inside the procedure.
        /// </summary>
        public static DataSet GetByParam(AtributoBE pAtributoBE)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_g"))
            {            
                database.AddInParameter(cmd, "IdAtributo", System.Data.DbType.Int32, pAtributoBE.IdAtributo);
                database.AddInParameter(cmd, "IdProceso", System.Data.DbType.Int32, pAtributoBE.IdProceso);
                database.AddInParameter(cmd, "IdOrigenDeDatosTabla", System.Data.DbType.Int32, pAtributoBE.IdOrigenDeDatosTabla);
                database.AddInParameter(cmd, "IdOrigenDeDatosVista", System.Data.DbType.Int32, pAtributoBE.IdOrigenDeDatosVista);
                database.AddInParameter(cmd, "IdAtributoRelacionado", System.Data.DbType.Int32, pAtributoBE.IdAtributoRelacionado);
                database.AddInParameter(cmd, "Nombre", System.Data.DbType.String, pAtributoBE.Nombre);
                database.AddInParameter(cmd, "TipoAtributo", System.Data.DbType.String, pAtributoBE.TipoAtributo);
                database.AddInParameter(cmd, "TipoDeDato", System.Data.DbType.String, pAtributoBE.TipoDeDato);
                database.AddInParameter(cmd, "EsClavePrimaria", System.Data.DbType.Boolean, pAtributoBE.EsClavePrimaria);
                database.AddInParameter(cmd, "Identidad", System.Data.DbType.Boolean, pAtributoBE.Identidad);
                database.AddInParameter(cmd, "PermiteNulo", System.Data.DbType.Boolean, pAtributoBE.PermiteNulo);
                return database.ExecuteDataSet(cmd);
            }
        }
        
        /// <summary>
        /// Passes the page number and page size through unchanged. Their base and bounds are
        /// interpreted by Atributo_sp.
        /// </summary>
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            Database database = null;
            DbCommand cmd = null;

            database = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = database.GetStoredProcCommand("Atributo_sp"))
            {
            
                database.AddInParameter(cmd, "PageNum", DbType.Int32, pPageNum);
                database.AddInParameter(cmd, "PageSize", DbType.Int32, pPageSize);
                return database.ExecuteDataSet(cmd);
            }
        }
        
    }
}
