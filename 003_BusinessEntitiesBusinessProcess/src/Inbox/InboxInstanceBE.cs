/*
 * One row of an inbox: an instance with its ids, description, sender, start time, due flag, read
 * and lock state, and its attribute list.
 */
namespace BusinessEntities.BusinessProcess.Inbox
{
    using System;
    using System.Collections.Generic;

    public class InboxInstanceBE
    {
        public int InsId
        {
            get; set;
        }
        public string Description
        {
            get; set;
        }
        public int ActId
        {
            get; set;
        }
        public int SubProId
        {
            get; set;
        }
        public UserPropertiesBE From
        {
            get; set;
        }

        public DateTime Started
        {
            get; set;
        }
        public bool Due
        {
            get; set;
        }
        /// <summary>
        /// This is nullable, unlike Started, so a missing DueLog stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DueLog
        {
            get; set;
        }
        public bool IsUnRead
        {
            get; set;
        }
        /// <summary>
        /// This is a single byte, while InboxExtendedPropertiesBE keeps ISPAState as an int, so
        /// copying from there to here needs an explicit cast.
        /// </summary>
        public Byte ISPAState
        {
            get; set;
        }

        public List<InboxAttributeBE> Attributes
        {
            get; set;
        }

        public int PngInsIdMonoInst
        {
            get; set;
        }

        public bool Locked
        {
            get; set;
        }

        public UserPropertiesBE LockedBy
        {
            get; set;
        }
    }
}
