/*
 * One inbox as sent by the service: an InboxProperties header and its list of InboxInstance rows,
 * several of which InstanceViewer groups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class Inbox
    {
        [DataMember(Order = 0)]
        public InboxProperties Properties { get; set; }

        [DataMember(Order = 1)]
        public List<InboxInstance> Instances { get; set; }
    }
}
