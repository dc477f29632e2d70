/*
 * The instances listed for one inbox, plus a flag for looking in historic data.
 */
namespace BusinessEntities.BusinessProcess.InstanceViewer
{
    public class InboxViewBE
    {
        public InstancesViewBE Instances
        {
            get; set;
        }

        public bool FindInHistoric
        {
            get; set;
        }
    }
}
