/*
 * Display flags carried in InboxProperties.Config; each bool defaults to false, so any flag the
 * sender leaves unset or omits arrives as false.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxConfig
    {
        [DataMember(Order = 0)]
        public bool FromIsVisible { get; set; }

        [DataMember(Order = 1)]
        public bool StartedIsVisible { get; set; }

        [DataMember(Order = 2)]
        public bool DueIsVisible { get; set; }

        [DataMember(Order = 3)]
        public bool InstanceIsVisible { get; set; }

        [DataMember(Order = 4)]
        public bool MonoInstanceButtonIsVisible { get; set; }
    }
}
