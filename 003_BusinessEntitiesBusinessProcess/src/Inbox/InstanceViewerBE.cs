/*
 * Wraps a list of inboxes; the list starts null.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    using System.Collections.Generic;
    public class InstanceViewerBE
    {
        public List<InboxBE> Inboxes
        {
            get; set;
        }
    }
}
