/*
 * Wraps stored procedures on the Jalrevik database that create, read, lock, change the state of,
 * delete and duplicate process instances. Most methods pass their arguments by position through
 * DataHelper and return its DataSet, row count or nothing. InstanceDuplicate instead builds its
 * command through the Enterprise Library so it can read back an output parameter. The class keeps
 * no fields, so the calls share no state and need no order. Each method turns any failure into a
 * new Exception whose message appends the original exception's full text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using ResourceAccess.TorvaTra.Interfaces;
using ResourceAccess.Common.Helpers;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Elrevio.LorneZa.Helpers.Data;

namespace ResourceAccess.TorvaTra
{

    /// <summary>
    /// Implements IInstance, so callers can work through the interface; with no fields, any
    /// instance behaves the same.
    /// </summary>
    public class InstanceDAC : IInstance
    {
        public void USP_BPE_InsState_Insert(BpeInsState pBpeInsState)
        {
            try
            {
                // A null BisInsId is sent as DBNull.Value so the procedure gets SQL NULL; the
                // (object) cast lets both ternary branches share one type. The arguments bind by
                // position: guid, instance id, state.
                DataHelper.SPExecuteNonQuery(EService.Jalrevik, "USP_BPE_InsState_Insert",
                                             pBpeInsState.BisGuid, pBpeInsState.BisInsId == null ? DBNull.Value : (object)pBpeInsState.BisInsId,
                                                                   pBpeInsState.BisState);
            }
            catch (Exception ex)
            {
                // ex.ToString() carries the inner message and stack trace into the new message
                // text.
                throw new Exception("Error: Ha ocurrido un error al insertar en la BD de Jalrevik (USP_BPE_InsState_Insert)." + ex.ToString());
            }
        }

        /// <summary>
        /// Elimina una instancia en base a su Id de instancia
        /// </summary>
        /// <param name="pInsId">Id de la instancia</param>
        /// <returns>Cantidad de registros afectados</returns>
        public int InstanceDelOne(long pInsId)
        {
            try
            {
                // Returns the affected-row count reported by SPExecuteNonQuery for deleting the
                // instance with this id.
                return DataHelper.SPExecuteNonQuery(EService.Jalrevik, "BPC_PO_InstanceDelOne", pInsId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al eliminar una instancia en la BD de Jalrevik (BPC_PO_InstanceDelOne)." + ex.ToString());
            }
        }

        /// <summary>
        /// Sends the instance position (process, version, subprocess, activity, instance), the lock
        /// flag, the locking user and a binary log to one procedure that both locks and unlocks.
        /// </summary>
        public int InstanceLockUnLock(int pPngId, int pVersionId, int pSubProId, int pActId, int pInsId, int pISPALock, string pISPAUsrIdLock, Byte[] pLockLog)
        {
            DataSet oDs;
            // Stays 0 when the procedure returns no table or no row.
            int liResult = 0;
            try
            {
                oDs = DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPI_EN_InstanceLockUnLock", pPngId, pVersionId, pSubProId, pActId, pInsId,
                                                                                                pISPALock, pISPAUsrIdLock, pLockLog);

                // Each check guards the next access: without a table or a row, indexing would
                // throw. For example, one table whose first row has Cantidad = 3 makes the method
                // return 3.
                if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[0].Rows[0]["Cantidad"] != null)
                {
                    // This is an unboxing cast, so the column must come back as a 32-bit integer;
                    // any other type throws InvalidCastException, which the catch below wraps.
                    liResult = (int)oDs.Tables[0].Rows[0]["Cantidad"];
                }
                return liResult;    
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al eliminar una instancia en la BD de Jalrevik (BPC_PO_InstanceDelOne)." + ex.ToString());
            }
        }
        
        /// <summary>
        /// Obtiene la serie instancias relacionadas a una instancia
        /// </summary>
        public DataSet InstanceSeriesGet(string pSQLFrom, long pPngId, long pVersionId)
        {
            try
            {

                // pSQLFrom is passed to the procedure as an ordinary text parameter, ahead of the
                // process and version ids.
                return DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstanceSeriesGetByPngInsIdByVersionId", pSQLFrom, pPngId, pVersionId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener informacion de una instancia en la BD de Jalrevik (BPC_PO_InstanceSeriesGet)." + ex.ToString());
            }   
        }

        public DataSet InstanceStateLogGetOne(long pInsId)
        {
            try
            {
                // Returns the procedure's result sets for the instance's state log unchanged.
                return DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstanceStateLogGetOne", pInsId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener informacion del estado de una instancia en la BD de Jalrevik (BPC_PO_InstanceSeriesGet)." + ex.ToString());
            }   
        }

        public DataSet InstancePositionGetOne(long pInsId, long pISPAState)
        {
            try
            {
                // Looks up the instance's position for the given ISPA state; the result is
                // returned as read.
                return DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstancePositionGetOne", pInsId, pISPAState);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener informacion del estado de una instancia en la BD de Jalrevik (BPC_PO_InstanceSeriesGet)." + ex.ToString());
            }   
 
        }

        public void InstanceISPAStateChange(long pInsId, long pISPAState)
        {
            try
            {
                // Called for its effect of setting the instance's ISPA state; the method returns
                // nothing to the caller.
                DataSet oDs = DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstanceISPAStateChange", pInsId, pISPAState);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al cambiar el estado de una instancia en la BD de Jalrevik (BPC_PO_InstanceISPAStateChange)." + ex.ToString());
            }   
        }

        public void InstanceISPAStateChangeByPosition(long pInsId, long pPngId, long pVersionId, long pProId, long pActId, long pISPAState)
        {
            try
            {
                // Targets the instance at one position given by process, version, subprocess
                // (pProId) and activity, instead of by instance id alone.
                DataSet oDs = DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstanceISPAStateChangeByPosition", 
                                                                           pInsId, pPngId, pVersionId, pProId, pActId, pISPAState);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al cambiar el estado de una instancia por medio de la posicion, en la BD de Jalrevik (BPC_PO_InstanceISPAStateChangeByPosition)." + ex.ToString());
            }
        }

        public void InstanceStateChange(long pInsId, long pInsState, object pInsStateLog)
        {
            try
            {
                // pInsStateLog is typed object, so callers can pass any value DataHelper can bind
                // as a parameter.
                DataSet oDs = DataHelper.SPExecuteDataSet(EService.Jalrevik, "BPC_PO_InstanceStateChange", pInsId, pInsState, pInsStateLog);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al cambiar el estado de una instancia en la BD de Jalrevik (BPC_PO_InstanceStateChange)." + ex.ToString());
            }
        }
		
		public DataSet GetByInsId(long plInsId)
        {
            try
            {
                // Returns the procedure's result sets for this instance id unchanged.
                return DataHelper.SPExecuteDataSet(EService.Jalrevik,
												   "USP_BprInstances_GetByInsId", plInsId);
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al obtener informacion de una instancia (USP_BprInstances_GetByInsId)." + ex.ToString());
            }
        }

        public long InstanceDuplicate(int pPngId, int pVersionId, int pSubProId, int pPngInsId, long pInsId)
        {
            try
            {
                // Uses the Enterprise Library directly rather than DataHelper because reading the
                // new id needs a named output parameter.
                Database oOrfeDB = DatabaseHelper.GetDatabase(EService.Jalrevik);
                DbCommand oOrfeCommand = oOrfeDB.GetStoredProcCommand("BPC_PO_InstanceDuplicate");

                oOrfeDB.AddInParameter(oOrfeCommand, "pPngId", DbType.Int32, pPngId);
                oOrfeDB.AddInParameter(oOrfeCommand, "pVersionId", DbType.Int32, pVersionId);
                oOrfeDB.AddInParameter(oOrfeCommand, "pSubProId", DbType.Int32, pSubProId);
                oOrfeDB.AddInParameter(oOrfeCommand, "pPngInsId", DbType.Int32, pPngInsId);
                oOrfeDB.AddInParameter(oOrfeCommand, "pInsId", DbType.Int32, pInsId);
                // Declares the output parameter as a 4-byte Int32, where the procedure writes the
                // id of the copy.
                oOrfeDB.AddOutParameter(oOrfeCommand, "pInsIdDupl", DbType.Int32, 4);
                // The command must run before GetParameterValue, because the output value exists
                // only after execution.
                oOrfeDB.ExecuteNonQuery(oOrfeCommand);

                // The boxed Int32 is unboxed to int and then widened to the long return type; if
                // the procedure leaves the parameter null, the cast throws and the catch wraps it.
                return (int)oOrfeDB.GetParameterValue(oOrfeCommand, "pInsIdDupl");
            }
            catch (Exception ex)
            {
                throw new Exception("Error: Ha ocurrido un error al llamar a [BPC_PO_InstanceDuplicate]." + ex.ToString());
            }
        }
    }
}
