/*
 * Looks up one user by id through the USR_DG_GetOneUsr stored procedure on SQLConnectionHelper's
 * shared connection string, mapping the first returned row, if any, to a UsrDefinitionBE.
 */
using Dapper;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using JALREVIK.BPMSuite.Common.Common.Entities;

namespace JALREVIK.BPMSuite.Common.DAC
{
    /// <summary>
    /// StoreProcedure para UsrDefinition
    /// </summary>
    public class UsrDefinition
    {
        #region Public Methods
        public static UsrDefinitionBE USR_DG_GetOneUsr(string pUsrId)
        {
            UsrDefinitionBE result = null;

            var prmList = string.Empty;

            using (var sqlConn = new SqlConnection(Helper.SQLConnectionHelper.connectionString))
            {
                sqlConn.Open();
                //////// Parametros de Entrada ////////
                var param = new
                {
                    pUsrId = pUsrId
                };
                // Extra rows are ignored and an empty result gives null, so callers must check
                // before use.
                result = sqlConn.Query<UsrDefinitionBE>("USR_DG_GetOneUsr", param, commandType: CommandType.StoredProcedure).FirstOrDefault();

            }
            return result;
        }
        #endregion

    }
}
