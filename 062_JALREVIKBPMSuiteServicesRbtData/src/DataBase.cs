/*
 * Stores and reads queued commands and their failures through SQL Server stored procedures, with
 * Dapper binding the parameters and mapping the rows. Every method is static and takes the
 * connection string last. Each call opens a fresh connection for one procedure call and disposes
 * it afterwards, so no state is shared between calls. GetCommands reads the command set. The other
 * methods add, delete or update attempts on a command by its id, or record a failed command or
 * script.
 */
using Dapper;
using JALREVIK.BPMSuite.Common.Common.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JALREVIK.BPMSuite.Services.RbtData
{
    public class DataBase 
    {
        public static void AddCommand(byte[] pCmdDefinition, string pCnnString)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@pCmdDefinition", pCmdDefinition);
            // The server name is always sent as an empty string; callers cannot set it here.
            parameters.Add("@pCmdRbtServerName", string.Empty);
            // The using block disposes the connection even if Execute throws, while the explicit
            // Close below runs only on success.
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                db.Execute("RBT_CG_AddCommand", parameters, null, null, CommandType.StoredProcedure);
                db.Close();

            }
        }
        public static void AddCommandFailed(Int32 pCommandId, string pCnnString)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@CmdId", pCommandId);
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                db.Execute("RBT_PR_CommandInsertFailed", parameters, null, null, CommandType.StoredProcedure);
                db.Close();

            }
        }

        /// <summary>
        /// Unlike the two-argument overload, this one also stores the command definition and calls
        /// a different procedure.
        /// </summary>
        public static void AddCommandFailed(Int32 pCommandId, Byte[] pCmdDefinition, string pCnnString)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@CmdId", pCommandId);
            parameters.Add("@pCmdDefinition", pCmdDefinition);
            try
            {
                using (var db = new SqlConnection(pCnnString))
                {
                    db.Open();
                    db.Execute("RBT_PR_CommandsFailedAdd", parameters, null, null, CommandType.StoredProcedure);
                    db.Close();
                }
            }
            catch {}


        }



        public static List<RbtCommand> GetCommands(string pCnnString)
        {
            List<RbtCommand> result = new List<RbtCommand>();
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                // Passing true makes Dapper buffer every row before returning, and AsList hands
                // back that list. With no rows the result is an empty list, not null.
                result = db.Query<RbtCommand>("RBT_PR_CommandGetAll", null, null, true, null, CommandType.StoredProcedure).AsList();
                db.Close();

            }
            return result;
        }

        /// <summary>
        /// The attempt count is sent as given; whether it is added to or replaces the stored value
        /// is decided by the procedure.
        /// </summary>
        public static void UpdateInvalidAttemps(Int32 pCommandId, int pInvalidAttemps, string pCnnString)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@CmdId", pCommandId);
            parameters.Add("@CmdInvalidAttemps", pInvalidAttemps);
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                db.Execute("RBT_PR_CommandIncrementInvalidAttemps", parameters, null, null, CommandType.StoredProcedure);
                db.Close();

            }
        }

        public static void RemoveCommand(Int32 pCommandId, string pCnnString)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@pCmdId", pCommandId);
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                db.Execute("RBT_PR_CommandDelOne", parameters, null, null, CommandType.StoredProcedure);
                db.Close();
            }
        }

        public static void AddScriptFailed(Int32 pCommandId, 
                                           string pScript, 
                                           string pError, 
                                           string pLanguage, 
                                           string pErrorDescription, 
                                           string pCnnString) 
        {
            DynamicParameters parameters = new DynamicParameters();
            // Each text value is cut to a fixed maximum before binding, and nulls pass through
            // untouched. For example, a 3500-character script keeps only its first 3000
            // characters, while a 40-character language name is sent unchanged.
            if (pScript != null && pScript.Length > 3000) pScript = pScript.Substring(0, 3000);
            if (pError != null && pError.Length > 3000) pError = pError.Substring(0, 3000);
            if (pLanguage != null && pLanguage.Length > 50) pLanguage = pLanguage.Substring(0, 50);
            if (pErrorDescription != null && pErrorDescription.Length > 500) pErrorDescription = pErrorDescription.Substring(0, 500);
            parameters.Add("@pCmdId"                ,pCommandId);
            parameters.Add("@pFailedScript"         ,pScript);
            parameters.Add("@pFailedError"          ,pError);
            parameters.Add("@pFailedLanguage"       ,pLanguage);
            // The error number is always bound as null, and no parameter lets a caller supply one.
            parameters.Add("@pFailedErrNumber"      ,null);
            parameters.Add("@pFailedErrDescription" ,pErrorDescription);
            using (var db = new SqlConnection(pCnnString))
            {
                db.Open();
                db.Execute("RBT_SE_ScriptFailedAdd", parameters, null, null, CommandType.StoredProcedure);
                db.Close();

            }
        }
    }
}
