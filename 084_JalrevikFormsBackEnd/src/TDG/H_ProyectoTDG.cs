/*
 * Runs four history stored procedures for a project, each through a fresh SqlDatabase built from
 * the decrypted connection string stored under the key "DefaultConnectionString". GenerarBackUp
 * and GetVersiones pass a project id as IdProyecto. CrearNuevaVersion and RestaurarBackUp pass an
 * H_IdProyecto value, and CrearNuevaVersion also sends who is responsible. The three write methods
 * return nothing, so their effect stays in the database, while GetVersiones hands back the
 * procedure's result sets as a DataSet. The methods share no state and need no call order in this
 * code.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using Elrevio.Framework.Bases.BackEnd;
using Jalrevik.Forms.Utils.Encrypter;

namespace Jalrevik.Forms.BackEnd.TDG
{
    /// <summary>
    /// Represents the methods to access the Datastore.
    /// </summary>
    public class H_ProyectoTDG : TableDataGateway
    {
        /// <summary>
        /// Crear Backup en las tablas historicas
        /// </summary>
        public static void GenerarBackUp(int IdProyecto)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              // The connection string is decrypted on every call, so each method builds its own
              // database object and keeps nothing between calls.
              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            // The using block disposes the command once the procedure has run, including when
            // ExecuteNonQuery throws.
            using (_dbCommand = _db.GetStoredProcCommand("H_GenerarBackUp"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, IdProyecto);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }

        /// <summary>
        /// Crear una nueva version del backup seleccionado, copiando y sus datos a la tabla de historico
        /// </summary>
        public static void CrearNuevaVersion(int H_IdProyecto, string Responsable)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            using (_dbCommand = _db.GetStoredProcCommand("H_ClonarBackUp"))
            {
                _db.AddInParameter(_dbCommand, "H_IdProyecto", DbType.Int32, H_IdProyecto);
                // Responsable is sent as a typed string parameter and is never joined into SQL
                // text.
                _db.AddInParameter(_dbCommand, "Responsable", DbType.String, Responsable);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }

        /// <summary>
        /// Restablece la un backup restaurado
        /// </summary>
        public static void RestaurarBackUp(int H_IdProyecto)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            using (_dbCommand = _db.GetStoredProcCommand("H_RestaurarBackUp"))
            {
                _db.AddInParameter(_dbCommand, "H_IdProyecto", DbType.Int32, H_IdProyecto);

                _db.ExecuteNonQuery(_dbCommand);
            }
        }

        /// <summary>
        /// Obtener snapshots de backup
        /// </summary>
        public static DataSet GetVersiones(int IdProyecto)
        {
            Database _db = null;
            DbCommand _dbCommand = null;

              string cnnString = CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString");
              _db = new SqlDatabase(cnnString);

            using (_dbCommand = _db.GetStoredProcCommand("H_GetVersiones"))
            {
                _db.AddInParameter(_dbCommand, "IdProyecto", DbType.Int32, IdProyecto);

                // ExecuteDataSet fills the DataSet before the using block disposes the command, so
                // the returned DataSet stays usable after the method ends.
                return _db.ExecuteDataSet(_dbCommand);
            }
        }
    }
}
