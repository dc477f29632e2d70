/*
 * Root result of the tree view: a list of BusinessProcess menus and a list of Delegate users, each
 * of which has its own BusinessProcess list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class TreeView
    {
        [DataMember(Order=0)]
        public List<BusinessProcess> BusinessProcesses { get; set; }
        
        [DataMember(Order = 1)]
        public List<Delegate> Delegates { get; set; }
        
    }
}
