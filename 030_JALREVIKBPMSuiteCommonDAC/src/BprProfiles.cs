using Dapper;
using System.Data;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Common.DAC.Helper;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para BprProfiles (los menús de los perfiles: árbol de procesos y bandejas)
    /// </summary>
    public class BprProfiles
    {
        /// <summary>
        /// Menús de las versiones activas que muestra el árbol (perfil dado, o perfiles del usuario según el modo)
        /// </summary>
        public static DataTable BPI_TV_ProfilesGetByUsr(string pOrgId, string pUoId, string pPrfId, string pUsrId, int pTVMode)
        {
            DataTable result = new DataTable();
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                var param = new { pOrgId = pOrgId, pUoId = pUoId, pPrfId = pPrfId, pUsrId = pUsrId, pTVMode = pTVMode };
                result.Load(sqlConn.ExecuteReader("BPI_TV_ProfilesGetByUsr", param, commandType: CommandType.StoredProcedure));
            }
            return result;
        }

        /// <summary>
        /// Menús de todos los perfiles de la versión del proceso (OrgId, UoId, PrfId, PrfDefinition)
        /// </summary>
        public static DataTable BPI_EN_ProfilesGetAllByPng(long pPngId, long pVersionId)
        {
            DataTable result = new DataTable();
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                result.Load(sqlConn.ExecuteReader("BPI_EN_ProfilesGetAllByPng", new { pPngId = pPngId, pVersionId = pVersionId }, commandType: CommandType.StoredProcedure));
            }
            return result;
        }

        /// <summary>
        /// Cantidad de instancias vivas de la actividad con los valores de atributo de los filtros
        /// </summary>
        public static int BPI_EN_InboxGetCant(long pPngId, long pVersionId, long pSubProId, long pActId, string pFilters)
        {
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                var param = new { pPngId = pPngId, pVersionId = pVersionId, pSubProId = pSubProId, pActId = pActId, pFilters = pFilters };
                return sqlConn.ExecuteScalar<int>("BPI_EN_InboxGetCant", param, commandType: CommandType.StoredProcedure);
            }
        }
    }
}
