/*
 * Writes and queries OrigenDeDatosVistaBE entities, which carry IdOrigenDeDatosVista,
 * IdOrigenDeDatos and NombreVista, through the OrigenDeDatosVista_i and OrigenDeDatosVista_g
 * stored procedures. Each call opens its own SqlDatabase from the DefaultConnectionString key.
 * Insert copies the generated IdOrigenDeDatosVista back into its argument after the call, and
 * GetByParam sends all three fields, nulls included, and returns the procedure's rows as a
 * DataSet.
 */
using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using Jalrevik.Forms.BackEnd.BE;
using Jalrevik.Forms.Utils.Encrypter;

/// <summary>
/// Jalrevik.Forms.BackEnd.DAC
/// </summary>
namespace Jalrevik.Forms.BackEnd.DAC
{
    public class OrigenDeDatosVistaTDG: Elrevio.Framework.Bases.BackEnd.TableDataGateway
    {

        #region Methods 

        /// <summary>
        /// IdOrigenDeDatosVista is an output parameter only, so any value on the entity is ignored
        /// and then overwritten with the new key once ExecuteNonQuery returns.
        /// </summary>
        public static void Insert(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            using( dbCommand = db.GetStoredProcCommand("OrigenDeDatosVista_i"))
            {
                db.AddOutParameter(dbCommand, "IdOrigenDeDatosVista", DbType.Int32, 4);
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosVistaBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "NombreVista", DbType.String, pOrigenDeDatosVistaBE.NombreVista);
                
                db.ExecuteNonQuery(dbCommand);

                
                pOrigenDeDatosVistaBE.IdOrigenDeDatosVista=(System.Int32?) db.GetParameterValue(dbCommand, "IdOrigenDeDatosVista");
            }
        }

        /// <summary>
        /// No field is checked here; null fields reach OrigenDeDatosVista_g as they are.
        /// </summary>
        public static DataSet GetByParam(OrigenDeDatosVistaBE pOrigenDeDatosVistaBE)
        {
            Database db = null; DbCommand dbCommand = null;

            db = new SqlDatabase( CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString" ) );
            
            using(dbCommand = db.GetStoredProcCommand("OrigenDeDatosVista_g"))
            {
                db.AddInParameter(dbCommand, "IdOrigenDeDatosVista", DbType.Int32, pOrigenDeDatosVistaBE.IdOrigenDeDatosVista);
                db.AddInParameter(dbCommand, "IdOrigenDeDatos", DbType.Int32, pOrigenDeDatosVistaBE.IdOrigenDeDatos);
                db.AddInParameter(dbCommand, "NombreVista", DbType.String, pOrigenDeDatosVistaBE.NombreVista);
                return db.ExecuteDataSet(dbCommand);
            }
        }
        
        #endregion Methods 
    }
    
}
