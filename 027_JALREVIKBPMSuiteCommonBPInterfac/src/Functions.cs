namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Functions: the functions (009 InstanceInfoCOMFactory creates it and calls nothing).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Functions")]
    public class Functions
    {
    }
}
