using System;
using System.Linq;
using JALREVIK.BPMSuite.Services.WF;
using Xunit;

namespace Enterprise.Tests.Services
{
    /// <summary>
    /// A workflow command queued by 132 (WF_CG_AddCommand) reads back through 069 (WF_SV_CommandGetAll), its State
    /// read with GetByte. No WF processor runs them: Mono has no Windows Workflow.
    /// </summary>
    public class WFCommandsTests
    {
        [Fact]
        public void AQueuedWorkflowCommandReadsBackWithItsState()
        {
            int trxId = new Random().Next(100000000, 900000000);
            string result = "";
            new WFGenerator.Engine().AddCommand(trxId, 27, 1, new object[] { new WFGenerator.ItemMap { WF = "Amount", Jalrevik = "Amount" } }, new object[0], new object[0], ref result);
            try
            {
                var command = WFCommandsBL.GetWFCommands().Single(c => c.Definition.TrxId == trxId);
                Assert.Equal(0, command.State);
                Assert.Equal("Amount", command.Definition.ArgsIn.Single().Jalrevik);
            }
            finally
            {
                Postgres.Run("jalrevik", "DELETE FROM wfcommands WHERE position(convert_to('<TrxId>" + trxId + "</TrxId>', 'UTF8') in cmddefinition) > 0;");
            }
        }
    }
}
