/*
 * Reads and writes the Proceso table through stored procedures, with one static method per
 * operation, each opening a fresh SqlDatabase from the decrypted "DefaultConnectionString". The
 * single-row methods bind typed parameters to Proceso_i, Proceso_u, Proceso_d, Proceso_s,
 * Proceso_g and Proceso_sp, and Insert copies the generated id back into the object it was given.
 * The two batch methods instead build one SQL text holding an Exec statement per item. They send
 * string values as numbered parameters collected by AppendParameter and run the whole text as a
 * single command. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Jalrevik.Forms.BackEnd.BE;
using System.Text;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.Utils.Encrypter;

namespace Jalrevik.Forms.BackEnd.TDG
{
    /// <summary>
    /// Represents the methods to access the Datastore.
    /// </summary>
    public class ProcesoTDG: TableDataGateway
    {
        /// <summary>
        /// The constructor does nothing; every operation is static, so callers never need an
        /// instance.
        /// </summary>
        public ProcesoTDG()
        {
        }

        /// <summary>
        /// Insert a transient database object in persistent table "Proceso"
        /// </summary>
        /// <param name="pProcesoBE">Transient database object</param>
        /// <returns>The same transient database object</returns>
        public static ProcesoBE Insert(ProcesoBE pProcesoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proceso_i receives the new row's values and reports the id it assigned through the
            // output parameter declared first.
            using (_dbCommand = _db.GetStoredProcCommand("Proceso_i"))
            {
                // Size 4 matches the byte width of an Int32; the output value can only be read
                // after the procedure has executed.
                _db.AddOutParameter(_dbCommand, "IdProceso", DbType.Int32, 4);
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProcesoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProcesoBE.Nombre);
                _db.AddInParameter(_dbCommand, "Descripcion", DbType.String, pProcesoBE.Descripcion);
                // Definicion is bound as DbType.Binary, the only non-text, non-integer value this
                // method writes.
                _db.AddInParameter(_dbCommand, "Definicion", DbType.Binary, pProcesoBE.Definicion);
                _db.AddInParameter(_dbCommand, "NombreArchivo", DbType.String, pProcesoBE.NombreArchivo);

                _db.ExecuteNonQuery(_dbCommand);
                // The generated id is written into the caller's object, and that same object is
                // returned, so the caller's own reference sees the change too.
                pProcesoBE.IdProceso = (int)_db.GetParameterValue(_dbCommand, "IdProceso");
                return pProcesoBE;
            }
        }
        /// <summary>
        /// Builds one text batch with an Exec Proceso_i statement per list item and runs it as one
        /// command, so all rows go to the server in a single round trip.
        /// </summary>
        public static void InsertBatch(ProcesoList pProcesoList)
        {
            StringBuilder queryString = new StringBuilder();
            // Collects a name and value pair for each non-null string field, to be bound as
            // parameters once the full text is built.
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            // The item's position, appended to parameter names so that each item's string values
            // get names distinct from every other item's.
            int index = 0;
            Database _db = null;
            string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
            _db = new SqlDatabase(cnnString);
            foreach (ProcesoBE oProcesoBE in pProcesoList)
            {

                // The leading space keeps consecutive statements apart, and the id is passed as
                // the first, unnamed argument, followed by named ones.
                queryString.Append(" Exec Proceso_i ");
                // A null or negative id is treated as "not yet assigned" and written as SQL NULL.
                if (oProcesoBE.IdProceso == null || oProcesoBE.IdProceso < 0)
                    queryString.Append("NULL");
                else
                    queryString.Append(oProcesoBE.IdProceso);
                queryString.Append(",");
                // IdProyecto is written straight into the text as a number, since an integer value
                // carries no quotes or SQL syntax; null becomes the literal NULL.
                queryString.Append("@IdProyecto = ");
                if (oProcesoBE.IdProyecto != null)
                    queryString.Append(oProcesoBE.IdProyecto);
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Nombre = ");
                // String fields never enter the text directly: AppendParameter writes a parameter
                // reference and keeps the value for binding, while null writes the literal NULL
                // and adds no parameter.
                if (oProcesoBE.Nombre != null)
                    AppendParameter(queryString, parameters, "Nombre", index, oProcesoBE.Nombre.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Descripcion = ");
                if (oProcesoBE.Descripcion != null)
                    AppendParameter(queryString, parameters, "Descripcion", index, oProcesoBE.Descripcion.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@NombreArchivo = ");
                if (oProcesoBE.NombreArchivo != null)
                    AppendParameter(queryString, parameters, "NombreArchivo", index, oProcesoBE.NombreArchivo.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(";");
                // Incremented once per item, after all of its fields, so every name built for this
                // item shares one number.
                index++;
            }

            // The command is created even for an empty list, but its text is executed below only
            // when it is not empty.
            DbCommand cmdQuery = _db.GetSqlStringCommand(queryString.ToString());
            cmdQuery.CommandType = CommandType.Text;
            // Every collected value is bound as a String under its numbered name, matching the
            // references already placed in the text.
            foreach (KeyValuePair<string, string> parameter in parameters)
                _db.AddInParameter(cmdQuery, parameter.Key, DbType.String, parameter.Value);
            // An empty list leaves the text empty, so nothing is sent to the server.
            if (queryString.Length > 0)
                _db.ExecuteNonQuery(cmdQuery);
            // Closes the connection attached to the command, if one is still set after execution.
            if (cmdQuery.Connection != null)
                cmdQuery.Connection.Close();
        }
        /// <summary>
        /// Update a transient database object in persistent table "Proceso"
        /// </summary>
        /// <param name="pProcesoBE">Transient database object</param>
        public static void Update(ProcesoBE pProcesoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proceso_u receives the key IdProceso together with the same five columns the insert
            // sends, all as typed parameters.
            using (_dbCommand = _db.GetStoredProcCommand("Proceso_u"))
            {
                _db.AddInParameter(_dbCommand, "IdProceso", DbType.Int32, pProcesoBE.IdProceso);
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProcesoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProcesoBE.Nombre);
                _db.AddInParameter(_dbCommand, "Descripcion", DbType.String, pProcesoBE.Descripcion);
                _db.AddInParameter(_dbCommand, "Definicion", DbType.Binary, pProcesoBE.Definicion);
                _db.AddInParameter(_dbCommand, "NombreArchivo", DbType.String, pProcesoBE.NombreArchivo);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }
        /// <summary>
        /// Uses the same text-batch scheme as InsertBatch, but each statement runs Proceso_u, so
        /// the whole list is updated through one command.
        /// </summary>
        public static void UpdateBatch(ProcesoList pProcesoList)
        {
            StringBuilder queryString = new StringBuilder();
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            int index = 0;
            Database _db = null;
            string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
            _db = new SqlDatabase(cnnString);
            foreach (ProcesoBE oProcesoBE in pProcesoList)
            {

                // Each statement starts with a space so that it stands apart from the semicolon
                // ending the one before.
                queryString.Append(" Exec Proceso_u ");
                // A null or negative id is written as NULL, following the same convention as the insert
                // batch.
                if (oProcesoBE.IdProceso == null || oProcesoBE.IdProceso < 0)
                    queryString.Append("NULL");
                else
                    queryString.Append(oProcesoBE.IdProceso);
                queryString.Append(",");
                queryString.Append("@IdProyecto = ");
                if (oProcesoBE.IdProyecto != null)
                    queryString.Append(oProcesoBE.IdProyecto);
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Nombre = ");
                // Names follow the same numbering as in InsertBatch, so item 0 binds Nombre0 and
                // item 1 binds Nombre1.
                if (oProcesoBE.Nombre != null)
                    AppendParameter(queryString, parameters, "Nombre", index, oProcesoBE.Nombre.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Descripcion = ");
                if (oProcesoBE.Descripcion != null)
                    AppendParameter(queryString, parameters, "Descripcion", index, oProcesoBE.Descripcion.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@NombreArchivo = ");
                if (oProcesoBE.NombreArchivo != null)
                    AppendParameter(queryString, parameters, "NombreArchivo", index, oProcesoBE.NombreArchivo.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(";");
                index++;
            }

            DbCommand cmdQuery = _db.GetSqlStringCommand(queryString.ToString());
            cmdQuery.CommandType = CommandType.Text;
            foreach (KeyValuePair<string, string> parameter in parameters)
                _db.AddInParameter(cmdQuery, parameter.Key, DbType.String, parameter.Value);
            if (queryString.Length > 0)
                _db.ExecuteNonQuery(cmdQuery);
            if (cmdQuery.Connection != null)
                cmdQuery.Connection.Close();
        }
        private static void AppendParameter(StringBuilder queryString, List<KeyValuePair<string, string>> parameters, string name, int index, string value)
        {
            string parameterName = name + index;
            queryString.Append("@" + parameterName);
            // The stored key has no "@" while the text reference has one, and the batch methods
            // bind these keys as they stand.
            parameters.Add(new KeyValuePair<string, string>(parameterName, value));
        }
        /// <summary>
        /// Delete a persitent database object from table "Proceso"
        /// </summary>
        /// <param name="pIdProceso">PK of persistent database object</param>
        public static void Delete(int pIdProceso)
        {
            Database _db = null;
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proceso_d is given only the key, so the procedure decides which rows it removes.
            using (_dbCommand = _db.GetStoredProcCommand("Proceso_d"))
            {
                _db.AddInParameter(_dbCommand, "IdProceso", DbType.Int32, pIdProceso);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }
        /// <summary>
        /// Select all persistent database objects from table "Proceso"
        /// </summary>
        /// <returns>List of Persistent Objects</returns>
        public static DataSet GetAll()
        {
            // Proceso_s takes no parameters, so the result depends only on the table's contents.
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              SqlDatabase _db = new SqlDatabase(cnnString);

            _dbCommand = _db.GetStoredProcCommand("Proceso_s");

            return _db.ExecuteDataSet(_dbCommand);
        }
        /// <summary>
        /// Select a persistent database object from the database
        /// </summary>
        /// <param name="pProcesoBE">Transient database object</param>
        /// <returns>List of Persistent Objects</returns>
        public static DataSet GetByParam(ProcesoBE pProcesoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Every filter field is passed, including null ones, and Definicion is not among them;
            // Proceso_g decides how null filters narrow the search.
            using (_dbCommand = _db.GetStoredProcCommand("Proceso_g"))
            {
                _db.AddInParameter(_dbCommand, "IdProceso", DbType.Int32, pProcesoBE.IdProceso);
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProcesoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProcesoBE.Nombre);
                _db.AddInParameter(_dbCommand, "Descripcion", DbType.String, pProcesoBE.Descripcion);
                _db.AddInParameter(_dbCommand, "NombreArchivo", DbType.String, pProcesoBE.NombreArchivo);
                return _db.ExecuteDataSet(_dbCommand);
            }
        }
        /// <summary>
        /// Select a paginated list of persistent objects from the persistence table
        /// </summary> 
        /// <returns>List of Persistent Objects</returns>   
        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
            DbCommand _dbCommand = null;


              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              SqlDatabase _db = new SqlDatabase(cnnString);

            // PageNum and PageSize are handed to Proceso_sp unchecked, so zero or negative values
            // reach the procedure as given.
            _dbCommand = _db.GetStoredProcCommand("Proceso_sp");
            _db.AddInParameter(_dbCommand, "PageNum", DbType.Int32, pPageNum);
            _db.AddInParameter(_dbCommand, "PageSize", DbType.Int32, pPageSize);
            return _db.ExecuteDataSet(_dbCommand);
        }

    }
}
