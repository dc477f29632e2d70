/*
 * User entry of the tree view, with the same identity and contact strings as UserProperties plus a
 * Description and its own BusinessProcess list; inside this namespace the name binds to this
 * class, not System.Delegate.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class Delegate
    {
        [DataMember(Order = 0)]
        public string Description { get; set; }

        [DataMember(Order = 1)]
        public string UsrId { get; set; }

        [DataMember(Order = 2)]
        public string FirstName { get; set; }

        [DataMember(Order = 3)]
        public string LastName { get; set; }

        [DataMember(Order = 4)]
        public string Gender { get; set; }

        [DataMember(Order = 5)]
        public string Email { get; set; }

        [DataMember(Order = 6)]
        public List<BusinessProcess> BusinessProcesses { get; set; }
    }
}
