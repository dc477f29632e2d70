/*
 * Node of the tree-view menu, carrying ids, a key, a description, the OrgId, UOId and PrfId
 * strings, a MenuItemType and optional BPProperties, with child nodes in MenuItems.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class MenuItem
    {
        [DataMember(Order = 0)]
        public int MenuItemId { get; set; }

        [DataMember(Order = 1)]
        public string Key { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        [DataMember(Order = 3)]
        public string OrgId { get; set; }

        [DataMember(Order = 4)]
        public string UOId { get; set; }

        [DataMember(Order = 5)]
        public string PrfId { get; set; }

        [DataMember(Order = 6)]
        public MenuItemType Type { get; set; }

        [DataMember(Order = 7)]
        public BPProperties BusinessProcessProperties { get; set; }

        /// <summary>
        /// Children can nest to any depth; because the contract does not set IsReference, a node
        /// reachable from itself makes serialization fail, and a shared node is written once for
        /// each place it appears.
        /// </summary>
        [DataMember(Order = 8)]
        public List<MenuItem> MenuItems { get; set; }
    }
}
