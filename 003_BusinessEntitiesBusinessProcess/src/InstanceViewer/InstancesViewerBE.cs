/*
 * Top of the viewer tree: Inbox holds the list of inbox views.
 */
namespace BusinessEntities.BusinessProcess.InstanceViewer
{
    public class InstancesViewerBE
    {
        public InboxsViewBE Inbox
        {
            get; set;
        }
    }
}
