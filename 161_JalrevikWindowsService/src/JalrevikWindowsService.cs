using System;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using JALREVIK.BPMSuite.Common.Common;
using JALREVIK.BPMSuite.Common.Common.Entities;
using JALREVIK.BPMSuite.Services.SchData;
using log4net;

namespace JalrevikWindowsService
{
    /// <summary>
    /// The host that 029 Configuration names: runs one pass of 058 (events) and of 063 (robot scripts)
    /// every RefreshTime milliseconds of their service nodes, and the scheduler pass over due jobs (SCH),
    /// on the BusinessProcess connection.
    /// </summary>
    public class JalrevikWindowsService : ServiceBase
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(JalrevikWindowsService));
        private readonly ManualResetEvent stopping = new ManualResetEvent(false);

        static void Main()
        {
            ServiceBase.Run(new JalrevikWindowsService());
        }

        public JalrevikWindowsService()
        {
            ServiceName = "JalrevikWindowsService";
        }

        protected override void OnStart(string[] args)
        {
            var evd = Configuration.GetServiceConfigEVD();
            evd.ConnectionString = Configuration.GetCnnStringJalrevikBPM();
            var rbt = Configuration.GetServiceConfigRBT();
            rbt.ConnectionString = evd.ConnectionString;
            Loop(() => JALREVIK.BPMSuite.Services.EvdProcessor.Engine.Process(evd, log), evd.RefreshTime);
            Loop(() => JALREVIK.BPMSuite.Services.RbtProcessor.Engine.Process(rbt, log), rbt.RefreshTime);
            var sch = Configuration.GetServiceConfigSCH();
            sch.ConnectionString = evd.ConnectionString;
            Loop(() => SchedulerPass(sch), sch.RefreshTime);
        }

        /// <summary>
        /// The due jobs: an activity-due job (the ACTDUE command in EVDDUE) runs the due dispatchers (061)
        /// once the activity is active and, with CheckISPALock, not locked (kept while locked); any other
        /// job runs its Scheduler/Job/RobotScript/Script through 064. SINGLE jobs are removed once run; a
        /// failing job counts an invalid attempt and goes to the failed jobs past CmdInvalidAttemps.
        /// </summary>
        private static void SchedulerPass(ConfigurationSCH sch)
        {
            foreach (SchCommand job in DataBase.GetCommands(DateTime.Now, sch.ConnectionString))
            {
                int attempts = job.CmdInvalidAttemps ?? 0;
                try
                {
                    if (attempts > sch.InvalidAttemps)
                    {
                        DataBase.AddCommandFailed(job.CmdId, sch.ConnectionString);
                        continue;
                    }
                    XmlElement definition = job.JobDefinitionsAsXML.DocumentElement;
                    XmlNode jobNode = definition.SelectSingleNode("FreeDefinition/Scheduler/Job");
                    XmlNode script = jobNode.SelectSingleNode("RobotScript/Script");
                    XmlNode evdDue = script.SelectSingleNode("EVDDUE");
                    if (evdDue != null)
                    {
                        var command = new XmlDocument();
                        command.LoadXml(evdDue.InnerText);
                        XmlNode bpe = command.DocumentElement.SelectSingleNode("SourceData/BPE");
                        long pngId = long.Parse(bpe.SelectSingleNode("PngId").InnerText), versionId = long.Parse(bpe.SelectSingleNode("VersionId").InnerText),
                            subProId = long.Parse(bpe.SelectSingleNode("SubProId").InnerText), actId = long.Parse(bpe.SelectSingleNode("ActId").InnerText),
                            insId = long.Parse(bpe.SelectSingleNode("InsId").InnerText);
                        if (JALREVIK.BPMSuite.Services.EvdProcessor.Engine.PreProcessCommand(pngId, versionId, subProId, actId, insId, 0, "ACTDUE", sch.ConnectionString, sch.CheckISPALock))
                            JALREVIK.BPMSuite.Services.RbtBPEControlDue.Engine.BPEControlDue(command, sch.ConnectionString);
                        else
                        {
                            var activity = JALREVIK.BPMSuite.Common.DAC.BprInstSubProActivity.BPI_EN_InstanceGetOne(pngId, versionId, subProId, actId, insId);
                            if (activity != null && activity.ISPAState == 1)
                                continue; // locked: the job waits for the unlock
                        }
                    }
                    else
                    {
                        // the code between the designer's "?" marks, as 063 reads a robot command's
                        XmlNode language = script.SelectSingleNode("Language");
                        string code = script.SelectSingleNode("EvalCode").InnerText;
                        if (code.StartsWith("?")) code = code.Substring(1);
                        if (code.EndsWith("?")) code = code.Substring(0, code.Length - 1);
                        JALREVIK.BPMSuite.Services.RbtScriptEngine.Engine.ExecuteScript(language == null ? "VBScript" : language.InnerText, code,
                            null, null, null, job.InsId == 0 ? (long?)null : job.InsId, job.CmdId, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, sch.ConnectionString);
                    }
                    if (evdDue != null || jobNode.SelectSingleNode("Schedule/Type").InnerText.ToUpper() == "SINGLE")
                        DataBase.RemoveCommand(job.CmdId, sch.ConnectionString);
                }
                catch (Exception ex)
                {
                    log.Error("SCH CmdId:" + job.CmdId + "," + ex.Message, ex);
                    DataBase.UpdateInvalidAttemps(job.CmdId, attempts + 1, sch.ConnectionString);
                }
            }
        }

        private void Loop(Action pass, int refreshTime)
        {
            new Thread(() =>
            {
                do
                {
                    try { pass(); }
                    catch (Exception ex) { log.Error(ex.Message, ex); }
                } while (!stopping.WaitOne(refreshTime));
            }) { IsBackground = true }.Start();
        }

        protected override void OnStop()
        {
            stopping.Set();
        }
    }
}
