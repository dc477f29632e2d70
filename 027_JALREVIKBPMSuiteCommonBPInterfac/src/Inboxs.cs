namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.Inboxs: the inboxes (009 InboxBL, InstanceInfoBL, InstancesViewerBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.Inboxs")]
    public class Inboxs
    {
    }
}
