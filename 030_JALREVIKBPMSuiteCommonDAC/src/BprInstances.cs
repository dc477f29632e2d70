using Dapper;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC.Helper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para Instancias del Business
    /// </summary>
    public class BprInstances
    {
        #region Public Methods
        /// <summary>
        /// Obtiene el PngInsId de una instancia dado el Id de la Instancia
        /// </summary>
        public static long InstanceGetPngInsId(long plngInsId)
        {
            // A result of 0 signals "not found", so callers cannot tell a missing instance from a
            // stored PngInsId of 0.
            long result = 0;
            var prmList = string.Empty;

            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pInsId = plngInsId
                };

                // The procedure is given the instance id, and only the PngInsId of the first
                // returned row is kept.
                var BprInsBE = sqlConn.Query<BprInstancesBE>("BPI_PK_InstanceGetOne", param, commandType: CommandType.StoredProcedure).FirstOrDefault();
                sqlConn.Close();
                if (BprInsBE != null)
                {
                    result = BprInsBE.PngInsId;
                }
            }
            return result;
        }
        #endregion
    }
}
