/*
 * Reads function records with Dapper stored-procedure calls. GetOne maps the first row of
 * CNM_EN_FncGetOne to a BprFunction, using the caller's connection string or the shared
 * SQLConnectionHelper one. FncTypesGetAll loads every row of CNM_EN_FncTypesGetAll into a
 * DataTable. Each call opens and disposes its own connection.
 */
using Dapper;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.DAC.Helper;
using System.Data;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Common.DAC
{
    public class BprFunctions
    {
        #region Public Methods

        /// <summary>
        /// Recupera una función
        /// </summary>
        public static BprFunction GetOne(int pFncId, string pCnnString)
        {
            BprFunction result;

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@pFncId", pFncId);

            // A null, empty or whitespace-only string falls back to the shared default, so callers
            // can pass an empty string to use it.
            if (string.IsNullOrWhiteSpace(pCnnString))
                pCnnString = SQLConnectionHelper.connectionString;

            using (var sqlconn = new SqlConnection(pCnnString))
            {
                sqlconn.Open();
                // Yields null when the procedure returns no rows.
                result = sqlconn.QueryFirstOrDefault<BprFunction>("CNM_EN_FncGetOne", parameters, commandType: CommandType.StoredProcedure);
                sqlconn.Close();
            }

            return result;
        }

        /// <summary>
        /// Los tipos de conector de las funciones (CnnTypeId, CnnTypeDescription)
        /// </summary>
        public static DataTable FncTypesGetAll()
        {
            DataTable result = new DataTable();
            using (var sqlconn = new SqlConnection(SQLConnectionHelper.connectionString))
            {
                sqlconn.Open();
                result.Load(sqlconn.ExecuteReader("CNM_EN_FncTypesGetAll", commandType: CommandType.StoredProcedure));
            }
            return result;
        }
        #endregion
    }
}
