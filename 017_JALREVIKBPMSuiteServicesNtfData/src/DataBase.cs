/*
 * Stores a binary command definition by passing it to the NTF_CG_AddCommand stored procedure via
 * Dapper, opening a new connection for each call.
 */
using Dapper;
using System.Data;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Services.NtfData
{
    public class DataBase
    {
        public static void AddCommand(byte[] pCmdDefinition, string pCnnString)
        {
            var p = new DynamicParameters();

            p.Add("@pCmdDefinitions", pCmdDefinition);

            using (var connection = new SqlConnection(pCnnString))
            {
                connection.Open();

                connection.Execute("NTF_CG_AddCommand",
                    param: p,
                    commandType: CommandType.StoredProcedure);

                // This line runs only if Execute succeeds; the using block still disposes the
                // connection when it throws.
                connection.Close();
            }
        }
    }
}
