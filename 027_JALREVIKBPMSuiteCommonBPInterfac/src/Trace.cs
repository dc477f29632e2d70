namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Trace: the activity trace (009 ActivityInfoBL, InstanceInfoBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Trace")]
    public class Trace
    {
    }
}
