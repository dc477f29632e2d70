/*
 * Holds one RBT command row; unlike EvdCommand, it offers no XML view of CmdDefinition and adds a
 * server name.
 */
using System;

namespace JALREVIK.BPMSuite.Common.Common.Entities
{
    public class RbtCommand
    {
        public int CmdId { get; set; }
        public DateTime CmdDate { get; set; }
        public byte[] CmdDefinition { get; set; }
        public int? CmdInvalidAttemps { get; set; }

        public string CmdRbtServerName { get; set; }
    }
}
