/*
 * One instance row of an inbox: ids and description, the sending user, start and due data, lock
 * and read state, and a list of id and value attributes, serialized in the listed Order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxInstance
    {
        [DataMember(Order = 0)]
        public int InsId { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public int ActId { get; set; }

        [DataMember(Order = 3)]
        public int SubProId { get; set; }

        [DataMember(Order = 4)]
        public UserProperties From { get; set; }

        /// <summary>
        /// Started is a non-nullable DateTime, so a missing value arrives as DateTime.MinValue,
        /// while DueLog below is nullable and can hold no value at all.
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime Started { get; set; }

        [DataMember(Order = 6)]
        public bool Due { get; set; }

        [DataMember(Order = 7)]
        public DateTime? DueLog { get; set; }

        [DataMember(Order = 8)]
        public byte ISPAState { get; set; }

        [DataMember(Order = 9)]
        public List<InboxAttribute> Attributes { get; set; }

        [DataMember(Order = 10)]
        public int PngInsIdMonoInst { get; set; }

        [DataMember(Order = 11)]
        public bool Locked { get; set; }

        /// <summary>
        /// LockedBy is a UserProperties reference and stays null unless the sender fills it.
        /// </summary>
        [DataMember(Order = 12)]
        public UserProperties LockedBy { get; set; }
        [DataMember(Order = 13)]
        public bool IsUnRead { get; set; }
    }
}
