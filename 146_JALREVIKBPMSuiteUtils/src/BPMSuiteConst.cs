namespace JALREVIK.BPMSuite.Utils
{
    /// <summary>
    /// Suite-wide codes the DigitalGate portal (078) sends and compares: catalog types of the
    /// catalog trees and service-window types (SvcWndType, as the user manager 106 lists them).
    /// </summary>
    public static class BPMSuiteConst
    {
        public const string DG_MD_Analyze = "ANALYZE";
        public const string DG_MD_Sensor = "SENSOR";
        public const string DG_MD_GenericJob = "GENERICJOB";

        public const string DG_SRV_BusinessProcessManager = "BPR";
        public const string DG_SRV_DeepView = "JOB";
        public const string DG_SRV_Sensors = "SSR";
        public const string DG_SRV_Bam = "BAM";
        public const string DG_SRV_Analize = "ANL";
        public const string DG_SRV_Sdb = "SDB";
        public const string DG_SRV_News = "RSS";
    }
}
