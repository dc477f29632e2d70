/*
 * Reads and writes the Proyecto table through stored procedures, with one static method per
 * operation, each building a fresh SqlDatabase from the decrypted "DefaultConnectionString".
 * Insert, Update, UpdateEstado, Delete, GetAll, GetByParam and GetAllPaginated bind typed
 * parameters to a single procedure call, and Insert writes the generated IdProyecto back into the
 * object it received. InsertBatch and UpdateBatch build one SQL text holding an Exec statement per
 * item. In that text, ids go in as numbers, dates as quoted sortable strings and text fields as
 * numbered parameters collected by AppendParameter, and the whole batch runs as one command. Calls
 * share no state.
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
    public class ProyectoTDG: TableDataGateway
    {
        /// <summary>
        /// Empty constructor; all members are static.
        /// </summary>
        public ProyectoTDG()
        {
        }

        /// <summary>
        /// Insert a transient database object in persistent table "Proyecto"
        /// </summary>
        /// <param name="pProyectoBE">Transient database object</param>
        /// <returns>The same transient database object</returns>
        public static ProyectoBE Insert(ProyectoBE pProyectoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              // The connection string is decrypted on each call, so no connection state survives
              // between methods.
              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proyecto_i receives the new row's fields and returns the assigned key through the
            // output parameter IdProyecto.
            using (_dbCommand = _db.GetStoredProcCommand("Proyecto_i"))
            {
                // An Int32 output occupies 4 bytes, hence the size argument; the value is read
                // only after execution.
                _db.AddOutParameter(_dbCommand, "IdProyecto", DbType.Int32, 4);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProyectoBE.Nombre);
                _db.AddInParameter(_dbCommand, "FechaInicio", DbType.DateTime, pProyectoBE.FechaInicio);
                _db.AddInParameter(_dbCommand, "FechaFinEstimada", DbType.DateTime, pProyectoBE.FechaFinEstimada);
                // The three dates are bound as DbType.DateTime, so here they travel as typed
                // values rather than as formatted text as in the batch methods.
                _db.AddInParameter(_dbCommand, "FechaFin", DbType.DateTime, pProyectoBE.FechaFin);
                _db.AddInParameter(_dbCommand, "Responsable", DbType.String, pProyectoBE.Responsable);
                _db.AddInParameter(_dbCommand, "Estado", DbType.String, pProyectoBE.Estado);
                // EsApp is bound with DbType.String rather than a boolean or integer type.
                _db.AddInParameter(_dbCommand, "EsApp", DbType.String, pProyectoBE.EsApp);

                _db.ExecuteNonQuery(_dbCommand);
                // The cast reads the output as an int and stores it on the caller's object, which
                // is then returned as the same reference.
                pProyectoBE.IdProyecto = (int)_db.GetParameterValue(_dbCommand, "IdProyecto");
                return pProyectoBE;
            }
        }
        /// <summary>
        /// Writes a whole ProyectoList with one command in which each item becomes an Exec
        /// Proyecto_i statement; an empty list sends nothing.
        /// </summary>
        public static void InsertBatch(ProyectoList pProyectoList)
        {
            StringBuilder queryString = new StringBuilder();
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            // Item counter that keeps parameter names unique, so item 0 yields @Nombre0 and item 1
            // yields @Nombre1.
            int index = 0;
            Database _db = null;
            string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
            _db = new SqlDatabase(cnnString);
            foreach (ProyectoBE oProyectoBE in pProyectoList)
            {

                // The id is placed first as an unnamed argument, and every later argument is
                // named.
                queryString.Append(" Exec Proyecto_i ");
                // A null or negative id means "not assigned" and is sent as NULL.
                if (oProyectoBE.IdProyecto == null || oProyectoBE.IdProyecto < 0)
                    queryString.Append("NULL");
                else
                    queryString.Append(oProyectoBE.IdProyecto);
                // Comma and name are written in one append here, while later fields use two
                // appends; the resulting text has the same shape.
                queryString.Append(",@Nombre = ");
                if (oProyectoBE.Nombre != null)
                    AppendParameter(queryString, parameters, "Nombre", index, oProyectoBE.Nombre.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaInicio = ");
                // A date with a value is formatted with the "s" pattern, yyyy-MM-ddTHH:mm:ss, and
                // wrapped in single quotes so SQL reads it as a string literal; a date without a
                // value becomes NULL.
                if (oProyectoBE.FechaInicio.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaInicio) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaFinEstimada = ");
                if (oProyectoBE.FechaFinEstimada.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaFinEstimada) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaFin = ");
                if (oProyectoBE.FechaFin.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaFin) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Responsable = ");
                // Responsable and Estado follow the string rule: a value becomes a numbered
                // parameter reference, and null becomes the literal NULL.
                if (oProyectoBE.Responsable != null)
                    AppendParameter(queryString, parameters, "Responsable", index, oProyectoBE.Responsable.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Estado = ");
                if (oProyectoBE.Estado != null)
                    AppendParameter(queryString, parameters, "Estado", index, oProyectoBE.Estado.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(";");
                // Advanced after all fields of the item, so each item's names share one suffix;
                // with three items the suffixes are 0, 1 and 2.
                index++;
            }

            // All statements end up in one text command, so for two items it holds two Exec
            // statements, each ended by a semicolon.
            DbCommand cmdQuery = _db.GetSqlStringCommand(queryString.ToString());
            cmdQuery.CommandType = CommandType.Text;
            // Values are bound as String in the order they were collected, under the same suffixed
            // names written into the text.
            foreach (KeyValuePair<string, string> parameter in parameters)
                _db.AddInParameter(cmdQuery, parameter.Key, DbType.String, parameter.Value);
            // Skips execution when the list was empty and no statement was written.
            if (queryString.Length > 0)
                _db.ExecuteNonQuery(cmdQuery);
            // Closes a connection still attached to the command, if there is one.
            if (cmdQuery.Connection != null) cmdQuery.Connection.Close();
        }
        /// <summary>
        /// Update a transient database object in persistent table "Proyecto"
        /// </summary>
        /// <param name="pProyectoBE">Transient database object</param>
        public static void Update(ProyectoBE pProyectoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proyecto_u receives the key and six fields, and EsApp is not among the parameters
            // sent here.
            using (_dbCommand = _db.GetStoredProcCommand("Proyecto_u"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProyectoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProyectoBE.Nombre);
                _db.AddInParameter(_dbCommand, "FechaInicio", DbType.DateTime, pProyectoBE.FechaInicio);
                _db.AddInParameter(_dbCommand, "FechaFinEstimada", DbType.DateTime, pProyectoBE.FechaFinEstimada);
                _db.AddInParameter(_dbCommand, "FechaFin", DbType.DateTime, pProyectoBE.FechaFin);
                _db.AddInParameter(_dbCommand, "Responsable", DbType.String, pProyectoBE.Responsable);
                _db.AddInParameter(_dbCommand, "Estado", DbType.String, pProyectoBE.Estado);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }

        /// <summary>
        /// Update a transient database object in persistent table "Proyecto"
        /// </summary>
        /// <param name="pProyectoBE">Transient database object</param>
        public static void UpdateEstado(ProyectoBE pProyectoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Proyecto_uEstado receives only the key and Estado, so changing the state needs no
            // other field of the object to be filled in.
            using (_dbCommand = _db.GetStoredProcCommand("Proyecto_uEstado"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProyectoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Estado", DbType.String, pProyectoBE.Estado);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }
        /// <summary>
        /// Uses the same text-batch scheme as InsertBatch, with each item becoming an Exec
        /// Proyecto_u statement.
        /// </summary>
        public static void UpdateBatch(ProyectoList pProyectoList)
        {
            StringBuilder queryString = new StringBuilder();
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            int index = 0;
            Database _db = null;
            string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
            _db = new SqlDatabase(cnnString);
            foreach (ProyectoBE oProyectoBE in pProyectoList)
            {

                queryString.Append(" Exec Proyecto_u ");
                // As in the insert batch, a missing or negative id is written as NULL, so the
                // procedure gets no key value for that statement.
                if (oProyectoBE.IdProyecto == null || oProyectoBE.IdProyecto < 0)
                    queryString.Append("NULL");
                else
                    queryString.Append(oProyectoBE.IdProyecto);
                queryString.Append(",@Nombre = ");
                if (oProyectoBE.Nombre != null)
                    AppendParameter(queryString, parameters, "Nombre", index, oProyectoBE.Nombre.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaInicio = ");
                // Dates use the same quoted "s" format as in InsertBatch, so both batches send
                // identical date text for the same value.
                if (oProyectoBE.FechaInicio.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaInicio) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaFinEstimada = ");
                if (oProyectoBE.FechaFinEstimada.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaFinEstimada) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@FechaFin = ");
                if (oProyectoBE.FechaFin.HasValue)
                    queryString.Append("'" + String.Format("{0:s}", oProyectoBE.FechaFin) + "'");
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Responsable = ");
                if (oProyectoBE.Responsable != null)
                    AppendParameter(queryString, parameters, "Responsable", index, oProyectoBE.Responsable.ToString());
                else
                    queryString.Append("NULL");
                queryString.Append(",");
                queryString.Append("@Estado = ");
                if (oProyectoBE.Estado != null)
                    AppendParameter(queryString, parameters, "Estado", index, oProyectoBE.Estado.ToString());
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
            if (cmdQuery.Connection != null) cmdQuery.Connection.Close();
        }
        private static void AppendParameter(StringBuilder queryString, List<KeyValuePair<string, string>> parameters, string name, int index, string value)
        {
            string parameterName = name + index;
            queryString.Append("@" + parameterName);
            parameters.Add(new KeyValuePair<string, string>(parameterName, value));
        }
        /// <summary>
        /// Delete a persitent database object from table "Proyecto"
        /// </summary>
        /// <param name="pIdProyecto">PK of persistent database object</param>
        public static void Delete(int pIdProyecto)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Deletion goes through z_EliminarProyecto with only the key, and what it removes is
            // decided by that procedure.
            using (_dbCommand = _db.GetStoredProcCommand("z_EliminarProyecto"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pIdProyecto);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }
        /// <summary>
        /// Select all persistent database objects from table "Proyecto"
        /// </summary>
        /// <returns>List of Persistent Objects</returns>
        public static DataSet GetAll()
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            using (_dbCommand = _db.GetStoredProcCommand("Proyecto_s"))
            {
                // The DataSet is filled before the using block disposes the command, so the caller
                // can still use it.
                return _db.ExecuteDataSet(_dbCommand);
            }
        }
        /// <summary>
        /// Select a persistent database object from the database
        /// </summary>
        /// <param name="pProyectoBE">Transient database object</param>
        /// <returns>List of Persistent Objects</returns>
        public static DataSet GetByParam(ProyectoBE pProyectoBE)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // Every field is passed as a filter, including null ones, and Proyecto_g decides how
            // empty filters are treated.
            using (_dbCommand = _db.GetStoredProcCommand("Proyecto_g"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, pProyectoBE.IdProyecto);
                _db.AddInParameter(_dbCommand, "Nombre", DbType.String, pProyectoBE.Nombre);
                _db.AddInParameter(_dbCommand, "FechaInicio", DbType.DateTime, pProyectoBE.FechaInicio);
                _db.AddInParameter(_dbCommand, "FechaFinEstimada", DbType.DateTime, pProyectoBE.FechaFinEstimada);
                _db.AddInParameter(_dbCommand, "FechaFin", DbType.DateTime, pProyectoBE.FechaFin);
                _db.AddInParameter(_dbCommand, "Responsable", DbType.String, pProyectoBE.Responsable);
                _db.AddInParameter(_dbCommand, "Estado", DbType.String, pProyectoBE.Estado);
                _db.AddInParameter(_dbCommand, "EsApp", DbType.String, pProyectoBE.EsApp);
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

            // Page number and size are passed to Proyecto_sp as given, with no range check here.
            _dbCommand = _db.GetStoredProcCommand("Proyecto_sp");
            _db.AddInParameter(_dbCommand, "PageNum", DbType.Int32, pPageNum);
            _db.AddInParameter(_dbCommand, "PageSize", DbType.Int32, pPageSize);
            return _db.ExecuteDataSet(_dbCommand);
        }

    }
}
