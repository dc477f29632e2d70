/*
 * Reads and writes Actividad rows through SQL Server stored procedures, and each public static
 * method opens its own SqlDatabase from the connection string stored under the
 * DefaultConnectionString key. The single-row methods bind typed parameters to the Actividad_i,
 * _u, _d, _s, _g and _sp procedures. The two batch methods instead build one text command that
 * chains an Exec of the same insert or update procedure for each list item, and run it in a single
 * round trip. No state is shared between calls, so they can be made in any order. Insert is the
 * only method that writes a value back into the entity it receives.
 */
using System;
using System.Collections.Generic;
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
    /// Represents the TDG for Actividad
    /// </summary>
    public class ActividadTDG: TableDataGateway
    {  
    	
      	/// <summary>
        /// Insert a Actividad
        /// </summary>
        /// <param name="pActividadBE"></param>
        public static void Insert(Jalrevik.Forms.BackEnd.BE.ActividadBE pActividadBE)
        {
            Database dtb = null;
            DbCommand cmd = null; 
            // A fresh SqlDatabase is built on every call from the connection string that
            // CnnStringProvider returns for the DefaultConnectionString key; nothing is cached
            // between calls.
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Actividad_i"))
            {
		        // The new key comes back through this output parameter, so it must be declared
		        // before execution for it to be readable afterwards; the size 4 is the byte width
		        // of an Int32.
		        dtb.AddOutParameter(cmd, "IdActividad",DbType.Int32, 4);
		        dtb.AddInParameter(cmd,"IdProceso",DbType.Int32,pActividadBE.IdProceso);
		        dtb.AddInParameter(cmd,"IdFormulario",DbType.Int32,pActividadBE.IdFormulario);
		        dtb.AddInParameter(cmd,"IdActividadJalrevik",DbType.Int32,pActividadBE.IdActividadJalrevik);
		        dtb.AddInParameter(cmd,"DescripcionActividadJalrevik",DbType.String,pActividadBE.DescripcionActividadJalrevik);
                dtb.ExecuteNonQuery(cmd);
                // The output value is cast straight to Int32, so the procedure is expected to set
                // it to an integer; this is how the caller's entity learns its generated
                // IdActividad.
                pActividadBE.IdActividad = (System.Int32)dtb.GetParameterValue(cmd, "IdActividad");
            }
        }
        
		
        /// <summary>
        /// Insert a Actividad List
        /// </summary>
        /// <param name="pActividadList"></param>
        public static void InsertBatch(Jalrevik.Forms.BackEnd.BE.ActividadList pActividadList)
        {
            // Collects one Exec statement per item; the whole text is sent as a single command
            // only after the loop ends.
            StringBuilder sb = new StringBuilder();
            Database dtb = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            foreach (Jalrevik.Forms.BackEnd.BE.ActividadBE obj in pActividadList)
            {
                sb.Append(" Exec Actividad_i @IdActividad = ");
		        // A null or negative id is written as the NULL literal, so an item with
		        // IdActividad -1 and IdProceso 3 yields " Exec Actividad_i @IdActividad =
		        // NULL,@IdProceso = 3,..."; unlike Insert, no generated id is read back into the
		        // items.
		        if (obj.IdActividad == null || obj.IdActividad < 0) { sb.Append(("NULL")); } else
	            {sb.Append((obj.IdActividad));}
		        sb.Append((",@IdProceso = "));
		        if (obj.IdProceso != null) { sb.Append((obj.IdProceso)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@IdFormulario = "));
		        if (obj.IdFormulario != null) { sb.Append((obj.IdFormulario)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@IdActividadJalrevik = "));
		        if (obj.IdActividadJalrevik != null) { sb.Append((obj.IdActividadJalrevik)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@DescripcionActividadJalrevik = "));
		        // The description is inlined between single quotes after every apostrophe is
		        // removed, so "it's" is stored as 'its'; the integer fields above are inlined as
		        // bare digits.
		        if (obj.DescripcionActividadJalrevik != null) { sb.Append(("'" + obj.DescripcionActividadJalrevik.ToString().Replace("'", "") + "'")); } else
	            {sb.Append(("NULL"));}
		        // The semicolon ends each Exec, so the items run one after another in list order
		        // within the one batch.
		        sb.Append(";");
            } 

            // For an empty list the command text is empty; the command is still created, but the
            // length check below skips execution.
            DbCommand cmd = dtb.GetSqlStringCommand(sb.ToString());
            cmd.CommandType = CommandType.Text;
            if (sb.Length > 0) dtb.ExecuteNonQuery(cmd);
            // Closes the command's connection only when one is attached to it.
            if (cmd.Connection != null) cmd.Connection.Close();
        }
		
		
        /// <summary>
        /// Update a Actividad
        /// </summary>
        /// <param name="pActividadBE"></param>
        public static void Update(Jalrevik.Forms.BackEnd.BE.ActividadBE pActividadBE)
        {
            Database dtb = null;
            DbCommand cmd = null; 
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Actividad_u"))
            {
		        // IdActividad is sent as an input here, together with every other field, nulls
		        // included, so Actividad_u receives the entity's complete current values.
		        dtb.AddInParameter(cmd,"IdActividad",DbType.Int32,pActividadBE.IdActividad);
		        dtb.AddInParameter(cmd,"IdProceso",DbType.Int32,pActividadBE.IdProceso);
		        dtb.AddInParameter(cmd,"IdFormulario",DbType.Int32,pActividadBE.IdFormulario);
		        dtb.AddInParameter(cmd,"IdActividadJalrevik",DbType.Int32,pActividadBE.IdActividadJalrevik);
		        dtb.AddInParameter(cmd,"DescripcionActividadJalrevik",DbType.String,pActividadBE.DescripcionActividadJalrevik);
                dtb.ExecuteNonQuery(cmd);
            }
        }
		
        /// <summary>
        /// Update a Actividad List
        /// </summary>
        /// <param name="pActividadList"></param>
        public static void UpdateBatch(Jalrevik.Forms.BackEnd.BE.ActividadList pActividadList)
        {
            StringBuilder sb = new StringBuilder();
            Database dtb = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            foreach (Jalrevik.Forms.BackEnd.BE.ActividadBE obj in pActividadList)
            {
                // Same statement layout as InsertBatch but calling Actividad_u; an item whose
                // IdActividad is null or negative is sent with NULL as its key.
                sb.Append(" Exec Actividad_u @IdActividad = ");
		        if (obj.IdActividad == null || obj.IdActividad < 0) { sb.Append(("NULL")); } else
	            {sb.Append((obj.IdActividad));}
		        sb.Append((",@IdProceso = "));
		        if (obj.IdProceso != null) { sb.Append((obj.IdProceso)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@IdFormulario = "));
		        if (obj.IdFormulario != null) { sb.Append((obj.IdFormulario)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@IdActividadJalrevik = "));
		        if (obj.IdActividadJalrevik != null) { sb.Append((obj.IdActividadJalrevik)); } else
	            {sb.Append(("NULL"));}
		        sb.Append(",");
		        sb.Append(("@DescripcionActividadJalrevik = "));
		        // Apostrophes are stripped from the description exactly as in InsertBatch before
		        // it is quoted.
		        if (obj.DescripcionActividadJalrevik != null) { sb.Append(("'" + obj.DescripcionActividadJalrevik.ToString().Replace("'", "") + "'")); } else
	            {sb.Append(("NULL"));}
		        sb.Append(";");
            } 

            DbCommand cmd = dtb.GetSqlStringCommand(sb.ToString());
            cmd.CommandType = CommandType.Text;
            // As in InsertBatch, an empty list produces empty text that is never executed.
            if (sb.Length > 0) dtb.ExecuteNonQuery(cmd);
            if (cmd.Connection != null) cmd.Connection.Close();
        }
		
        /// <summary>
        /// Delete a Actividad
        /// </summary>
        /// <param name="pIdActividad"></param>
        public static void Delete(int pIdActividad)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Actividad_d"))
            {
                // Only the key is sent to Actividad_d.
                dtb.AddInParameter(cmd, "IdActividad", DbType.Int32, pIdActividad);
            	dtb.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Obtiene todos los Actividad existentes
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAll()
        {
            Database dtb = null;
            DbCommand cwdCmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cwdCmd = dtb.GetStoredProcCommand("Actividad_s"))
            {
                // Returns a DataSet filled from the result sets Actividad_s produces; the command
                // is disposed when the using block exits, after the DataSet has been built.
                return dtb.ExecuteDataSet(cwdCmd);
            }
        }
        


        /// <summary>
        /// GetByParam a Actividad
        /// </summary>
        /// <param name="pActividadBE"></param>
        public static DataSet GetByParam(Jalrevik.Forms.BackEnd.BE.ActividadBE pActividadBE)
        {
            Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Actividad_g"))
            {
		        // All five entity fields are passed as inputs, null ones included; how nulls are
		        // matched is left to Actividad_g.
		        dtb.AddInParameter(cmd,"IdActividad",DbType.Int32,pActividadBE.IdActividad);
		        dtb.AddInParameter(cmd,"IdProceso",DbType.Int32,pActividadBE.IdProceso);
		        dtb.AddInParameter(cmd,"IdFormulario",DbType.Int32,pActividadBE.IdFormulario);
		        dtb.AddInParameter(cmd,"IdActividadJalrevik",DbType.Int32,pActividadBE.IdActividadJalrevik);
		        dtb.AddInParameter(cmd,"DescripcionActividadJalrevik",DbType.String,pActividadBE.DescripcionActividadJalrevik);
                return dtb.ExecuteDataSet(cmd);
            }
        }

        public static DataSet GetAllPaginated(int pPageNum, int pPageSize)
        {
             Database dtb = null;
            DbCommand cmd = null;
            dtb = new SqlDatabase(CnnStringProvider.GetDecryptedCnnStringByCnnKey("DefaultConnectionString"));
            using (cmd = dtb.GetStoredProcCommand("Actividad_sp"))
            {
                // Page number and size reach Actividad_sp unchanged; there are no range checks
                // here, so zero or negative values are passed on as given.
                dtb.AddInParameter(cmd, "PageNum", DbType.Int32, pPageNum);
                dtb.AddInParameter(cmd, "PageSize", DbType.Int32, pPageSize);
                return dtb.ExecuteDataSet(cmd);
            }
        }


    }
}
