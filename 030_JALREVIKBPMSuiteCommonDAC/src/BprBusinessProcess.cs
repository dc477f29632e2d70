using Dapper;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC.Helper;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para BprBusinessProcess
    /// </summary>
    public class BprBusinessProcess
    {
        #region Public Methods

        /// <summary>
        /// Obtiene a los atributos de un business
        /// </summary>
        /// <param name="pPngId">Id de Business</param>
        /// <param name="pVersionId">Id de Version</param>
        /// <returns>Definición del Business</returns>
        public static string BPE_BP_BusinessProcessGetAttributes(long pPngId, long pVersionId)
        {
            string result = string.Empty;
            byte[] attributesBytes = null;

            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngId = pPngId,
                    pVersionId = pVersionId
                };

                // ExecuteScalar reads only the first column of the first row. A NULL value or an
                // empty result leaves the array null, and the method then returns an empty string.
                attributesBytes = sqlConn.ExecuteScalar<byte[]>("BPE_BP_BusinessProcessGetAttributes", param, commandType: CommandType.StoredProcedure);
                if (attributesBytes != null)
                {
                    // The bytes are decoded as UTF-16 little-endian, so the stored value must use
                    // the same encoding. For example, bytes 41 00 42 00 decode to "AB". An odd
                    // byte count leaves a trailing byte that does not decode cleanly.
                    result = Encoding.Unicode.GetString(attributesBytes);
                }
            }

            return result;
        }

        /// <summary>
        /// Obtiene la definición de un BusinessProcess (027 Trace: los perfiles de una actividad)
        /// </summary>
        public static string BPI_EN_BusinessProcessGetOne(long pPngId, long pVersionId)
        {
            byte[] definitionBytes;
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                definitionBytes = sqlConn.ExecuteScalar<byte[]>("BPI_EN_BusinessProcessGetOne", new { pPngId = pPngId, pVersionId = pVersionId }, commandType: CommandType.StoredProcedure);
            }
            return definitionBytes == null ? string.Empty : Encoding.Unicode.GetString(definitionBytes);
        }

        /// <summary>
        /// Obtiene a la Descripción de un BusinessProcess
        /// </summary>
        /// <param name="pPngId">Id de Business</param>
        /// <param name="pVersionId">Id de Version</param>
        /// <returns>Descripción del Business</returns>
        public static string BPI_EN_BusinessProcessDescriptionGet(long pPngId, long pVersionId)
        {
            string result = string.Empty;
            byte[] descriptiontBytes = null;

            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngId = pPngId,
                    pVersionId = pVersionId
                };

                // This follows the same rule as the attributes read: a NULL column or no row
                // yields an empty string, never null.
                descriptiontBytes = sqlConn.ExecuteScalar<byte[]>("BPI_EN_BusinessProcessDescriptionGet", param, commandType: CommandType.StoredProcedure);
                if (descriptiontBytes != null)
                {
                    // The description is decoded as UTF-16 and must be written with
                    // Encoding.Unicode to round-trip.
                    result = Encoding.Unicode.GetString(descriptiontBytes);
                }
            }

            return result;
        }
        #endregion

    }
}
