using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// Metodos para la tabla BprPackageRepository
    /// </summary>
    public class BprPackageRepository
    {
        #region Public Methods

        /// <summary>
        /// Agrega package en la BD
        /// </summary>
        /// <param name="pTrxId">ID de la transaccion</param>
        /// <param name="pInstDefinition">instance definition en byte</param>
        public static void COM_PM_PkgAdd(long pTrxId, byte[] pInstDefinition)
        {
            using (var sqlConn = new SqlConnection(Helper.SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pTrxId = pTrxId,
                    pInstDefinition = pInstDefinition
                };

                // Query is used to execute the procedure, and any result set it returns is
                // discarded. Only errors raised by the procedure reach the caller.
                sqlConn.Query("COM_PM_PkgAdd", param, commandType: CommandType.StoredProcedure);
            }
        }


        /// <summary>
        /// Agrega Package en espera de que se ejecute el Biometrico  en la BD
        /// </summary>
        public static void COM_PM_PkgAdd_Complete(long pTrxId, byte[] pInstDefinition, string pUsrId, Guid pGuid)
        {
            using (var sqlConn = new SqlConnection(Helper.SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pTrxId = pTrxId,
                    pInstDefinition = pInstDefinition,
                    pUsrId = pUsrId,
                    pGuid = pGuid
                };

                // The Guid and user id are stored together with the definition. Any rows returned
                // are discarded, the same as in COM_PM_PkgAdd.
                sqlConn.Query("COM_PM_PkgAdd_Complete", param, commandType: CommandType.StoredProcedure);
            }

        }
        #endregion
    }
}
