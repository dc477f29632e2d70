/*
 * Carries everything one worker-path command needs into AsyncExecuteScript, because the
 * thread-pool callback receives a single object. It holds the script parts, the process ids, the
 * connection string and the log, plus the retry limit, the raw definition for the failed list and
 * the sleep between tries.
 */
using log4net;
using JALREVIK.BPMSuite.Common.LantaNix;
using JALREVIK.BPMSuite.Common.CnnFncInterface;

namespace JALREVIK.BPMSuite.Services.RbtProcessor
{
    public class ExecuteScriptObject
    {
        public string Language;
        public string SourceCode;
        public long? TrxId;
        public long? PngId;
        public long? ActId;
        public long? InsId;
        public int CmdId;
        public string InteractionNode;
        public string SourceCodeBefore;
        public string SourceCodeAfter;
        public string SourceCodeOnError;
        public string SourceCodeAddFncs;
        public string DspNode;
        public string CnnString;
        public ILog Log;

        public int InvalidAttemps { get; internal set; }
        public byte[] CmdDefinition { get; internal set; }
        public int RefreshTime { get; internal set; }
    }
}
