using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.DAC.Helper;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para Instancias del Subproceso/Actividad
    /// </summary>
    public class BprInstSubProActivity
    {
        #region Public Methods
        /// <summary>
        /// Las actividades de la instancia (InsId, PngId, ProId, ActId, VersionId, ISPAState, UsrId, ISPADate, ...)
        /// </summary>
        public static DataTable BPI_EN_InstanceGetOneByInsId(long pInsId)
        {
            return Load("BPI_EN_InstanceGetOneByInsId", new { pInsId = pInsId });
        }

        /// <summary>
        /// Las instancias de las actividades del proceso (del subproceso y actividad si se dan), vivas (pLive) o no,
        /// con los valores de atributo de los filtros (Filters/Filter: AtrId, AtrValue)
        /// </summary>
        public static DataTable BPI_EN_InstancesGetAllByPng(long pPngId, long pVersionId, long pSubProId, long pActId, bool pLive, string pFilters)
        {
            return Load("BPI_EN_InstancesGetAllByPng", new { pPngId = pPngId, pVersionId = pVersionId, pSubProId = pSubProId, pActId = pActId, pLive = pLive, pFilters = pFilters });
        }

        private static DataTable Load(string pszProcedure, object poParams)
        {
            DataTable result = new DataTable();
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                result.Load(sqlConn.ExecuteReader(pszProcedure, poParams, commandType: CommandType.StoredProcedure));
            }
            return result;
        }

        /// <summary>
        /// Obtiene la instancia de la actividad
        /// </summary>
        /// <param name="pPngId">id del business</param>
        /// <param name="pVersionId">id de la version</param>
        /// <param name="pSubProId">id del subproceso</param>
        /// <param name="pActId">actividad que se quiera buscar</param>
        /// <param name="pInsId">La instancia que se quiera buscar</param>
        public static BprInstSubProActivityBE BPI_EN_InstanceGetOne(long pPngId, long pVersionId, long pSubProId, long pActId, long pInsId)
        {
            BprInstSubProActivityBE result = null;
            var prmList = string.Empty;

            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngId = pPngId,
                    pVersionId = pVersionId,
                    pSubProId = pSubProId,
                    pActId = pActId,
                    pInsId = pInsId
                };

                // Returns null when no instance matches all five keys.
                result = sqlConn.Query<BprInstSubProActivityBE>("BPI_EN_InstanceGetOne", param, commandType: CommandType.StoredProcedure).FirstOrDefault();
            }
            return result;
        }

        /// <summary>
        /// Bloqueo la actividad
        /// </summary>
        /// <param name="pPngId">id del business</param>
        /// <param name="pVersionId">id de la version</param>
        /// <param name="pSubProId">id del subproceso</param>
        /// <param name="pActId">actividad que se quiera buscar</param>
        /// <param name="pInsId">La instancia que se quiera buscar</param>
        /// <param name="pISPALock">Si va a bloquear o desbloquear != 0 -->Bloquear</param>
        /// <param name="pISPAUsrIdLock">Id del usuario que esta bloqueando</param>
        /// <param name="pLockLog">XmlDocument del log de Bloqueo y DesBloquio</param>
        public static void BPI_EN_InstanceLockUnLock(long pPngId, long pVersionId, long pSubProId, long pActId,
                                                     long pInsId, int pISPALock, string pISPAUsrIdLock, XmlDocument pLockLog)
        {
            // The lock log is serialized before the connection opens, so a null pLockLog throws
            // here without touching the database. The log is sent as UTF-16 bytes, matching how
            // other binary text columns in this layer are decoded.
            byte[] xmlBytes = System.Text.Encoding.Unicode.GetBytes(pLockLog.OuterXml);
            using (var sqlConn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();

                //////// Parametros de Entrada ////////
                var param = new
                {
                    pPngId = pPngId,
                    pVersionId = pVersionId,
                    pSubProId = pSubProId,
                    pActId = pActId,
                    pInsId = pInsId,
                    pISPALock = pISPALock,
                    pISPAUsrIdLock = pISPAUsrIdLock,
                    pLockLog = xmlBytes
                };

                // Lock and unlock go through one procedure, and pISPALock selects which action
                // runs. No transaction is opened here, so atomicity relies on the procedure.
                sqlConn.Execute("BPI_EN_InstanceLockUnLock", param, commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Establece la Fecha maxima de la activida dada
        /// </summary>
        public static void EVD_CP_ActivitySetDueLog(long pInsId, long pPngId, long pSubProId, long pActId,
                                                    long pVersionId, byte[] pCmdDefinition, string pCnnString)
        {
            // Parameter names must match the procedure's. The subprocess id is bound to @pProId,
            // not @pSubProId, so renaming it breaks the call.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@pInsId", pInsId);
            parameters.Add("@pPngId", pPngId);
            parameters.Add("@pProId", pSubProId);
            parameters.Add("@pActId", pActId);
            parameters.Add("@pVersionId", pVersionId);
            // The due log is passed through unchanged as raw bytes, and this method does no
            // encoding of its own.
            parameters.Add("@pDueLog", pCmdDefinition);

            // Unlike BprFunctions.GetOne, there is no fallback to the shared connection string
            // here, so pCnnString must be a valid connection string.
            using (var sqlconn = new SqlConnection(pCnnString))
            {
                sqlconn.Open();
                sqlconn.Execute("EVD_CP_ActivitySetDueLog", parameters, commandType: CommandType.StoredProcedure);
                sqlconn.Close();
            }
        }

        /// <summary>
        /// Establece una fecha a una actividad
        /// </summary>
        public static void EVD_CP_ActivitySetDue(long pInsId, long pPngId, long pSubProId, long pActId,
                                                 long pVersionId, string pCnnString)
        {
            // This uses the same key binding as EVD_CP_ActivitySetDueLog, including @pProId for
            // the subprocess, but sends no due log.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@pInsId", pInsId);
            parameters.Add("@pPngId", pPngId);
            parameters.Add("@pProId", pSubProId);
            parameters.Add("@pActId", pActId);
            parameters.Add("@pVersionId", pVersionId);

            // pCnnString is used as given, with no fallback to the shared connection string.
            using (var sqlconn = new SqlConnection(pCnnString))
            {
                sqlconn.Open();
                sqlconn.Execute("EVD_CP_ActivitySetDue", parameters, commandType: CommandType.StoredProcedure);
                sqlconn.Close();
            }
        }

        #endregion
    }
}
