/*
 * One inbox: its header properties plus the list of instances it holds; both start null.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    using System.Collections.Generic;

    public class InboxBE
    {
        public InboxPropertiesBE Properties
        {
            get; set;
        }
        public List<InboxInstanceBE> Instances
        {
            get; set;
        }
    }
}
