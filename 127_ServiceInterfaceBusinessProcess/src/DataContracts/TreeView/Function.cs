/*
 * Function entry listed in BPProperties, with descriptive strings, a bool Default and PkgId as a
 * string; InstFunction carries similar data but uses a short Default and an int PkgId inside
 * FncPackage.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class Function
    {
        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string TypeId { get; set; }

        [DataMember(Order = 3)]
        public string Remarks { get; set; }

        [DataMember(Order = 4)]
        public string Version { get; set; }

        [DataMember(Order = 5)]
        public string Category { get; set; }

        [DataMember(Order = 6)]
        public bool Default { get; set; }

        [DataMember(Order = 7)]
        public string VerticalType { get; set; }

        [DataMember(Order = 8)]
        public string PkgId { get; set; }
    }
}
