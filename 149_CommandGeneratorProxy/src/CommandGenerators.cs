using System;
using System.Text;
using JALREVIK.BPMSuite.Common.Common;

namespace CommandGeneratorProxy
{
    /// <summary>
    /// Queues a notification (mail) command for the notification service: the command XML goes to
    /// NTF_CG_AddCommand as UTF-16 bytes on the BPM database, as the event dispatcher (057) queues
    /// its NTF commands. Used by the BAM engine (022).
    /// </summary>
    public class Notification
    {
        public void AddCommand(string pCmdDefinition)
        {
            JALREVIK.BPMSuite.Services.NtfData.DataBase.AddCommand(Encoding.Unicode.GetBytes(pCmdDefinition), Configuration.GetCnnStringJalrevikBPM());
        }
    }

    /// <summary>
    /// Queues a robot-script command through the robot command generator (021) on the BPM
    /// database. Used by the BAM engine (022).
    /// </summary>
    public class Robot
    {
        public void AddCommand(string pCmdDefinition)
        {
            JALREVIK.BPMSuite.Services.RbtGenerator.Engine.AddCommand(pCmdDefinition, Configuration.GetCnnStringJalrevikBPM());
        }
    }
}
