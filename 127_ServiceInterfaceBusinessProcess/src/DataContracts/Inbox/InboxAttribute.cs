/*
 * Id and value string pair attached to an InboxInstance through its Attributes list.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxAttribute
    {
        [DataMember(Order = 0)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Value { get; set; }
    }
}
