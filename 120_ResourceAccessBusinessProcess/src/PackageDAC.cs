/*
 * Manages package records and transaction ids, with every call going through EService.HostService.
 * A package can be read or deleted by its numeric transaction id or by its Guid, and its token
 * column can be updated with either key. All members are static and share no state. GetTrxId is
 * the only one that builds its command by hand, because it has to read an output parameter back
 * after execution.
 */
using System;
using Elrevio.LorneZa.Helpers.Data;
using System.Data;
using ResourceAccess.BusinessProcess.Interfaces;
using ResourceAccess.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;//GenericDatabase
using ResourceAccess.Common.Helpers;

namespace ResourceAccess.BusinessProcess
{
	public class PackageDAC
	{

        //*****************************************************************
        /// <summary>
        /// Método que devuelve el rio de datos asociado al PackageId enviado como parámetro
        /// </summary>
        public static DataSet USP_BprPackageRepository_GetByTrxId(long plTrxId) {
		
		try	{ 
			// This is keyed by the numeric transaction id, and USP_BprPackageRepository_GetByGuid
			// below is the Guid-keyed counterpart.
			return DataHelper.SPExecuteDataSet(EService.HostService, "USP_BprPackageRepository_GetByTrxId", plTrxId);
		}
		 
		catch(System.Exception ex) {
			throw new System.Exception("Error: Ha ocurrido un error al obtener todos los atributos y sus correspondientes valores del rio de datos de JALREVIK BPM Suite."+  ex.ToString());
		} 
		
	    }
        //*****************************************************************
        public static DataSet USP_BprPackageRepository_GetByGuid(System.Guid pTrxId) {
		
		try	{ 
			return DataHelper.SPExecuteDataSet(EService.HostService, "USP_BprPackageRepository_GetByGuid", pTrxId);
		}
		 
		catch( System.Exception ex) {
			throw new System.Exception("Error: Ha ocurrido un error al obtener todos los atributos (por Guid) y sus correspondientes valores del rio de datos de JALREVIK BPM Suite."+  ex.ToString());
		} 
		
	    }

        //*****************************************************************
        /// <summary>
        /// Método que Actualiza la columna token del package
        /// </summary>
        /// <param name="plTrxId" > parametro por Id</param>
        /// <param name="pUnTrxId"> Parametro por guid</param>
        /// <param name="pszToken"> nombre del usuarios</param>
        public static int UpdateToken(long? plTrxId, System.Guid? pUnTrxId, string pszToken )
		{
			
			try	{ 
				// Both nullable keys are passed as given, null included, and the int returned
				// comes straight from SPExecuteNonQuery.
				return DataHelper.SPExecuteNonQuery(EService.HostService, "USP_BprPackageRepository_UpdateToken", plTrxId,pUnTrxId, pszToken);
			}
		 
			catch(System.Exception ex) {
				throw new System.Exception("Error: Ha ocurrido un error al actualizar la columna token del package."+  ex.ToString());
			}
			
		}

        //******************************************************************
        /// <summary>
        ///   Elimina un package de JALREVIK BPM Suite
        /// </summary>
        public static void PackageDelOne(long plTrxId) {
			try	{ 
				// The DataSet the helper returns is discarded, so a thrown error is the only sign
				// the caller gets that the delete failed.
				DataHelper.SPExecuteDataSet(EService.HostService, "BPC_PO_PackageDelOne", plTrxId);
			}
		 
			catch(System.Exception ex) {
				throw new System.Exception("Error: Ha ocurrido un error al eliminar un package de JALREVIK BPM Suite."+  ex.ToString());
			} 
	    }

        //****************************************************************
        /// <summary>
        /// Elimina un package de JALREVIK BPM Suite
        /// </summary>
        public static void PackageDelOne(System.Guid pTrxId)
		{
			
			try	{
				// This works like the long overload but is keyed by Guid and calls a separate
				// procedure; the compiler picks it when a Guid is passed.
				DataHelper.SPExecuteDataSet(EService.HostService, "BPC_PO_PackageDelOneByGuid", pTrxId);
			}
		 
			catch(System.Exception ex) {
				throw new System.Exception("Error: Ha ocurrido un error al eliminar un package de JALREVIK BPM Suite (GUID)."+  ex.ToString());
			} 
			
	    }

        public static long GetTrxId(string pszUsrId)
        {

            try
            {
                GenericDatabase adb = DatabaseHelper.GetDatabase(EService.HostService);
                System.Data.Common.DbCommand dbCommand = adb.GetStoredProcCommand("COM_PM_GetTrxId");

                // The output parameter is declared as a 4-byte Int32 and has to be added before
                // ExecuteNonQuery so the procedure can write the new id into it.
                adb.AddOutParameter(dbCommand, "pTrxId", System.Data.DbType.Int32, 4);
                adb.AddInParameter(dbCommand, "pUsrId", System.Data.DbType.String, pszUsrId);
                adb.ExecuteNonQuery(dbCommand);
                // The value is unboxed as int and widened to long; if the procedure leaves it as
                // DBNull, the cast throws and the catch below wraps that error.
                return (int)adb.GetParameterValue(dbCommand, "pTrxId");
            }

            catch (System.Exception ex)
            {
                throw new System.Exception("Error: Ha ocurrido un error al obtener un nuevo TrxId." + ex.ToString());
            }
        }
    }
}
