/*
 * Wraps the workflow service's stored procedures, each as a single DataHelper call with its
 * arguments passed by position: reading a connector function by id, listing all commands or only
 * running ones, changing a command's state, recording a failed command and deleting a command.
 */
using System;
using System.Data;
using Elrevio.LorneZa.Helpers.Data;

namespace JALREVIK.BPMSuite.Services.WF
{
    public static class WFData
    {

        #region << Connectors >>

        public static IDataReader GetBprFunction(int fncId)
        {
            return DataHelper.SPExecuteDataReader("WF_SV_ConnectorsFunctionsGetOne", fncId);
        }

        #endregion

        #region << Services Commands >>

        public static IDataReader GetWFCommands
        {
            // Each read of this property runs the procedure again and returns a new reader.
            get { return DataHelper.SPExecuteDataReader("WF_SV_CommandGetAll"); }
        }

        public static IDataReader GetWFCommandsRunning
        {
            get { return DataHelper.SPExecuteDataReader("WF_SV_CommandGetAllRunning"); }
        }

        public static void SetWFCommandState(int cmdId, byte state)
        {
            DataHelper.SPExecuteNonQuery("WF_SV_CommandSetState", cmdId, state);
        }

        public static void SetWFCommandFailed(int cmdId, DateTime cmdDate, byte[] cmdDefinition, byte state, string failedDescription)
        {
            // The arguments go by position, so their order must match the procedure's parameter
            // order.
            DataHelper.SPExecuteNonQuery("WF_SV_CommandInsertFailed", cmdId, cmdDate, cmdDefinition, state, failedDescription);
        }

        public static void DelWFCommand(int cmdId)
        {
            DataHelper.SPExecuteNonQuery("WF_SV_CommandDelOne", cmdId);
        }

        #endregion
    }
}
