using Dapper;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.DAC.Helper;
using System.Data;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para BprTrxIdSeed
    /// </summary>
    public class BprTrxIdSeed
    {
        /// <summary>
        /// Recupera el Id de la Secion
        /// </summary>
        /// <param name="pUsrId">Id del Usuario</param>
        /// <returns>Id de la Secion</returns>
        public static long COM_PM_GetTrxId(string pUsrId)
        {

            long result = 0;

            //////// Parametros de Entrada ////////
            DynamicParameters parameters = new DynamicParameters();
            // Declaring the parameter as an Int64 output lets the procedure assign the new
            // transaction id. Its input value is null.
            parameters.Add("@pTrxId", null, dbType: DbType.Int64, direction: ParameterDirection.Output);
            parameters.Add("@pUsrId", pUsrId);

            //////// Parametros de Salida ////////
            using (var sqlconn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlconn.Open();
                sqlconn.Execute("COM_PM_GetTrxId", parameters, commandType: CommandType.StoredProcedure);

                // The output value can be read only after Execute has completed. A NULL output
                // would make Get<long> fail rather than return 0.
                result = parameters.Get<long>("@pTrxId");

            }

            return result;

        }
    }
}
