/*
 * Identity and contact strings for the From and LockedBy users of an InboxInstance; each member
 * stays null unless set, and TreeView.Delegate repeats the same fields.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class UserProperties
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public string UsrId { get; set; }

        [DataMember(Order = 1)]
        public string FirstName { get; set; }

        [DataMember(Order = 2)]
        public string LastName { get; set; }

        [DataMember(Order = 3)]
        public string Gender { get; set; }

        [DataMember(Order = 4)]
        public string Email { get; set; }

        #endregion
    }
}
