/*
 * Top-level wrapper holding a list of Inbox objects; the list is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InstanceViewer
    {
        [DataMember(Order = 0)]
        public List<Inbox> Inboxes { get; set; }
    }
}
