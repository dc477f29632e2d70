namespace JALREVIK.BPMSuite.Common.BPInterface
{
    /// <summary>
    /// COM component BPInterface.TreeView: the process tree (009 TreeViewBL).
    /// </summary>
    [System.Runtime.InteropServices.ProgId("BPInterface.TreeView")]
    public class TreeView
    {
    }
}
