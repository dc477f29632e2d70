/*
 * Thirteen named constants, valued 0 through 12 in declaration order since none is set explicitly.
 */
namespace JALREVIK.BPMSuite.Common.DAC.Helper
{
    public enum EService
    {
        Analyze,
        BAM,
        BusinessProcess,
        ConnectorsManager,
        DeepView,
        DigitalGate,
        EventDispatcher,
        History,
        Jobs,
        Notification,
        RobotScript,
        Scheduler,
        Sensors
    }
}
