/*
 * Static data-access helpers for stored commands, holidays and attempt counters. Each method opens
 * its own SqlConnection from the given connection string, runs one stored procedure through Dapper
 * and closes the connection before returning. No state is shared between calls, and the code
 * itself requires no call order. Command definitions are written as byte arrays and read back as
 * EvdCommand objects mapped from the result columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using JALREVIK.BPMSuite.Common.Common.Entities;
using System.Linq;

namespace JALREVIK.BPMSuite.Services.EvdData
{
    public class DataBase
    {

        /// <summary>
        /// Runs EVD_CP_GetAllCommands_cluque and maps each row to an EvdCommand by matching column
        /// names to properties. Buffering is on, so every row is read before the connection closes
        /// and the list stays usable afterwards.
        /// </summary>
        public static List<EvdCommand> MetodoDePrueba_cluque_borrar(string pCnnString)
        {
            
            List<EvdCommand> lCommands = new List<EvdCommand>();

            try
            {

                using (var lConnection = new SqlConnection(pCnnString))
                {
                    lConnection.Open();
                    lCommands = lConnection.Query<EvdCommand>("EVD_CP_GetAllCommands_cluque", null, null, true, null, CommandType.StoredProcedure).AsList();
                    lConnection.Close();
                }
            }
            catch
            {

                // A bare throw rethrows the original exception with its stack trace, so callers
                // see the same failure as if there were no try block.
                throw;
            }
        
                
            return lCommands;
        }

        /// <summary>
        /// Returns the first column of the first row from USR_HO_HolidaysSeek. The anonymous object
        /// sends the date as a parameter named pDate.
        /// </summary>
        public static int USR_HO_HolidaysSeek(DateTime pDate, string pCnnString)
       {
            int lResult = 0;
            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                var lResult1 = lConnection.Query<int>("USR_HO_HolidaysSeek", new { pDate }, null, true, null, CommandType.StoredProcedure);
                // FirstOrDefault yields 0 when no rows come back, so callers cannot tell an empty
                // result from a returned 0.
                lResult = lResult1.FirstOrDefault();
                lConnection.Close();
            }
            return lResult;
        }
        /// <summary>
        /// Inserts a serialized command definition. Dapper sends the byte array as a binary
        /// parameter.
        /// </summary>
        public static void AddCommand(byte[] pCmdDefinition, string pCnnString)
        {
            DynamicParameters parameterCollection = new DynamicParameters();
            // Dapper binds by name, so this must match the procedure's declared parameter. The p
            // prefix here differs from the naming used in UpdateCommand.
            parameterCollection.Add("@pCmdDefinition", pCmdDefinition);

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lConnection.Execute("EVD_CG_AddCommand", parameterCollection, null, null, CommandType.StoredProcedure);
                lConnection.Close();
            }
        }
        /// <summary>
        /// Replaces the stored definition of the command identified by pCmdId through
        /// EVD_CP_UpdateCommand.
        /// </summary>
        public static void UpdateCommand(int pCmdId, byte[] pCmdDefinition, string pCnnString)
        {
            DynamicParameters parameterCollection = new DynamicParameters();
            parameterCollection.Add("@CmdId", pCmdId);
            parameterCollection.Add("@CmdDefinition", pCmdDefinition);

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lConnection.Execute("EVD_CP_UpdateCommand", parameterCollection, null, null, CommandType.StoredProcedure);
                lConnection.Close();
            }
        }

        /// <summary>
        /// Records a failed insert for the given command id through EVD_CP_CommandInsertFailed.
        /// </summary>
        public static void AddCommandFailed(Int32 pCommandId, string pCnnString)
        {
            DynamicParameters parameterCollection = new DynamicParameters();
            parameterCollection.Add("@CmdId", pCommandId);

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lConnection.Execute("EVD_CP_CommandInsertFailed", parameterCollection, null, null, CommandType.StoredProcedure);
                lConnection.Close();
            }

        }

        /// <summary>
        /// Loads every command through EVD_CP_GetAllCommands. The result is an empty list, not
        /// null, when the procedure returns no rows.
        /// </summary>
        public static List<EvdCommand> GetCommands(string pCnnString)
        {
            List<EvdCommand> lCommands = new List<EvdCommand>();

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lCommands = lConnection.Query<EvdCommand>("EVD_CP_GetAllCommands", null, null, true, null, CommandType.StoredProcedure).AsList();
                lConnection.Close();
            }
            return lCommands;
        }

        /// <summary>
        /// Sends the command id and the caller-supplied attempt count. How the count is applied is
        /// decided inside the procedure.
        /// </summary>
        public static void UpdateInvalidAttemps(Int64 pCommandId, Int32 pInvalidAttemps, string pCnnString)
        {

            DynamicParameters parameterCollection = new DynamicParameters();
            parameterCollection.Add("@CmdId", pCommandId);
            parameterCollection.Add("@CmdInvalidAttemps", pInvalidAttemps);

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lConnection.Execute("EVD_CP_CommandIncrementInvalidAttemps", parameterCollection, null, null, CommandType.StoredProcedure);
                lConnection.Close();
            }

        }

        public static void RemoveCommand(Int64 pCommandId, string pCnnString)
        {

            DynamicParameters parameterCollection = new DynamicParameters();
            parameterCollection.Add("@pCmdId", pCommandId);

            using (var lConnection = new SqlConnection(pCnnString))
            {
                lConnection.Open();
                lConnection.Execute("EVD_CP_DelOneCommand", parameterCollection, null, null, CommandType.StoredProcedure);
                lConnection.Close();
            }
                
          }
    }

}
