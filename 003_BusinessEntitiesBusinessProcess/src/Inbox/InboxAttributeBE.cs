/*
 * A plain id/value string pair that InboxInstanceBE keeps in its Attributes list.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    public class InboxAttributeBE
    {
        public string Id
        {
            get; set;
        }
        public string Value
        {
            get; set;
        }
    }
}
