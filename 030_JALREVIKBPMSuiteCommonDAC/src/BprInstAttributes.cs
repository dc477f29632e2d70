using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC.Helper;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para BprInstAttributes
    /// </summary>
    public class BprInstAttributes
    {
        #region Public Methods
        /// <summary>
        /// El data river de la instancia como tabla (PngInsId, AtrId, AtrValue, AtrExtendedValue, UsrId, PngId)
        /// </summary>
        public static DataTable BPE_AT_DataRiverGetTableByInsId(long pInsId)
        {
            DataTable result = new DataTable();
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                result.Load(sqlConn.ExecuteReader("BPE_AT_DataRiverGetAllByInsId", new { pInsId = pInsId }, commandType: CommandType.StoredProcedure));
            }
            return result;
        }


        /// <summary>
        /// Obtiene el conjuntos de data rvier dado un insIDd
        /// </summary>
        /// <param name="pInsId">Id de la instancia business</param>
        /// <returns>Lista de variables del histórico</returns>
        public static List<BprInstAttributesBE> BPE_AT_DataRiverGetAllByInsId(long pInsId)
        {
            List<BprInstAttributesBE> result = null;
            var prmList = string.Empty;

            // Each call uses its own pooled connection, which the using block disposes even on
            // failure.
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pInsId = pInsId
                };

                // ToList never returns null here. An instance with no rows gives an empty list, so
                // callers can iterate it without a null check.
                result = sqlConn.Query<BprInstAttributesBE>("BPE_AT_DataRiverGetAllByInsId", param, commandType: CommandType.StoredProcedure).ToList();
            }
            return result;
        }

        /// <summary>
        /// Obtiene el conjuntos de data rvier
        /// </summary>
        /// <param name="pPngInsId">Id de Tramite(PngInsId)</param>
        /// <returns>Lista de variables del histórico</returns>
        public static List<BprInstAttributesBE> BPE_AT_DataRiverGetAll(long pPngInsId)
        {
            List<BprInstAttributesBE> result = null;
            var prmList = string.Empty;

            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngInsId = pPngInsId
                };

                // This is keyed by PngInsId rather than InsId. As with the by-instance read, no
                // rows give an empty list, not null.
                result = sqlConn.Query<BprInstAttributesBE>("BPE_AT_DataRiverGetAll", param, commandType: CommandType.StoredProcedure).ToList();
            }
            return result;
        }
        #endregion
    }
}
