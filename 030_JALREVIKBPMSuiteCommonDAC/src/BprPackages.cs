using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JALREVIK.BPMSuite.Common.Common.Entities;
namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para BprPackages
    /// </summary>
    public class BprPackages
    {
        #region Public Methods
        /// <summary>
        /// Obtiene el package en la BD por el Id
        /// </summary>
        public static BprPackagesBE GetOne(long pPkgId)
        {
            var prmList = string.Empty;

            using (var sqlConn = new SqlConnection(Helper.SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPkgId = pPkgId,
                };

                // The return inside the using still disposes the connection after the result has
                // been materialized. The result is null when the package id has no row.
                return sqlConn.Query<BprPackagesBE>("CNN_PK_PackageGetOne", param, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
        }

        #endregion
    }
}
