/*
 * Wraps a list of inbox views under the property InboxView.
 */
namespace BusinessEntities.BusinessProcess.InstanceViewer
{
    using System.Collections.Generic;

    public class InboxsViewBE
    {
        public List<InboxViewBE> InboxView
        {
            get; set;
        }
    }
}
