using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.DAC.Helper;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para Activity
    /// </summary>
    public class BprActivity
    {
        #region Public Methods

        /// <summary>
        /// Recupera las activities
        /// </summary>
        /// <param name="pPngId">id del business</param>
        /// <param name="pVersionId">id de la version</param>
        /// <param name="pActId">actividad que se quiera buscar</param>
        public static BprActivityBE BPI_EN_ActivityGetOne(long pPngId, long pVersionId, long pActId)
        {
            BprActivityBE result = null;
            var prmList = string.Empty;

            // Each call opens its own connection, and the using block disposes it even when the
            // query throws.
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngId = pPngId,
                    pVersionId = pVersionId,
                    pActId = pActId,
                };

                // Dapper's Query buffers all rows before FirstOrDefault runs, so an extra row is
                // read and discarded rather than rejected. When the procedure returns no row, the
                // result is null.
                result = sqlConn.Query<BprActivityBE>("BPI_EN_ActivityGetOne", param, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return result;
        }
        #endregion
    }
}
