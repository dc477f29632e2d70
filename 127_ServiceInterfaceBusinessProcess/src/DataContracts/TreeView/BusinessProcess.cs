/*
 * Root of one process menu: its PngId, VersionId and Description with the top-level MenuItem list,
 * each item of which may nest further MenuItems.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class BusinessProcess
    {
        [DataMember(Order = 0)]
        public int PngId { get; set; }

        [DataMember(Order = 1)]
        public int VersionId { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        [DataMember(Order = 3)]
        public List<MenuItem> MenuItems { get; set; }
    }
}
