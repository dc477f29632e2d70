/*
 * Stores and reads scheduler commands by calling SQL Server stored procedures through Dapper. Each
 * static method builds a DynamicParameters set and opens its own connection from the connection
 * string the caller passes. It runs one procedure and then disposes the connection, so calls share
 * no state and need no set order. GetCommands reads the commands for a given time, and the other
 * methods add, update, flag or delete commands by id.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Common.Common;

namespace JALREVIK.BPMSuite.Services.SchData
{
    public class DataBase
    {
        public static void AddCommand(string pJobDescriptions, byte[] pCmdDefinitions, DateTime pJobNextExecution, string pUsrId, long plngJobId, string pCnnString, long pInsId)
        {
            var oParameters = new DynamicParameters();
            oParameters.Add("@pJobDescriptions", StringFunctions.Truncate(pJobDescriptions, 250));
            oParameters.Add("@pJobDefinitions", pCmdDefinitions);
            oParameters.Add("@pJobNextExecution", pJobNextExecution);
            oParameters.Add("@pUsrId", pUsrId);
            oParameters.Add("@pJobId", plngJobId);
            // A zero id leaves @pInsId out of the call entirely instead of sending 0.
            if(pInsId != 0)
            {
                oParameters.Add("@pInsId", pInsId);
            }

            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                // Passing null for the transaction and timeout runs the procedure on its own with
                // Dapper's default command timeout.
                oConnection.Execute("SCH_CG_AddCommand", oParameters, null, null, CommandType.StoredProcedure);
                // If Execute throws, Close is skipped, but the using block still disposes and
                // releases the connection.
                oConnection.Close();
            }
        }

        public static void AddCommandFailed(Int32 pCommandId, string pCnnString)
        {
            var oParameters = new DynamicParameters();
            // This parameter is named @CmdId while other procedures here take @pCmdId, because
            // each name must match that procedure's own declared parameter.
            oParameters.Add("@CmdId", pCommandId);
            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                oConnection.Execute("SCH_CP_CommandInsertFailed", oParameters, null, null, System.Data.CommandType.StoredProcedure);
                oConnection.Close();
            }
        }

        public static List<SchCommand> GetCommands(DateTime pDateTime, string pCnnString)
        {
            // This starting list is replaced by the query result, and Dapper yields an empty list,
            // not null, when no rows come back.
            var oResult = new List<SchCommand>();
            var oParameters = new DynamicParameters();
            oParameters.Add("@pDateTime", pDateTime);

            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                // Passing true buffers every row before returning, so the connection can be closed
                // safely afterward. Columns map to SchCommand properties by name.
                oResult = oConnection.Query<SchCommand>("SCH_CP_JobsGetByDate", oParameters, null, true, null, CommandType.StoredProcedure).AsList();
                oConnection.Close();
            }

            return oResult;
        }

    

        public static void UpdateInvalidAttemps(Int32 pCommandId, Int32 pInvalidAttemps, string pCnnString)
        {
            var oParameters = new DynamicParameters();
            oParameters.Add("@CmdId", pCommandId);
            // The caller supplies the attempt count as a finished value, and this method does no
            // counting itself.
            oParameters.Add("@CmdInvalidAttemps", pInvalidAttemps);
            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                oConnection.Execute("SCH_CP_CommandIncrementInvalidAttemps", oParameters, null, null, System.Data.CommandType.StoredProcedure);
                oConnection.Close();
            }
        }
        public static void RemoveCommand(Int32 pCommandId, string pCnnString)
        {
            var oParameters = new DynamicParameters();
            oParameters.Add("@pCmdId", pCommandId);
            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                oConnection.Execute("SCH_CP_JobsDeleteOne", oParameters, null, null, CommandType.StoredProcedure);
                oConnection.Close();
            }
        }

        /// <summary>
        /// Writes the new definition bytes, next run time and attempt count for one command id in a
        /// single procedure call.
        /// </summary>
        public static void UpdateCommand(byte[] pDefinitions, DateTime pNextExecution, Int32 pCommandId, Int32 pInvalidAttemps, string pCnnString)
        { 
            var oParameters = new DynamicParameters();
            oParameters.Add("@pDefinitions", pDefinitions);
            oParameters.Add("@pNextExecution", pNextExecution);
            oParameters.Add("@pCmdId", pCommandId);
            oParameters.Add("@pCmdInvalidAttemps", pInvalidAttemps);
            using (SqlConnection oConnection = new SqlConnection(pCnnString))
            {
                oConnection.Open();
                oConnection.Execute("SCH_CP_JobsUpdateOne", oParameters, null, null, CommandType.StoredProcedure);
                oConnection.Close();
            }
        }

    }

}
