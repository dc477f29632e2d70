/*
 * Serializable catalog tree returned to clients. Each Catalog holds top-level MenuItems, and each
 * MenuItem can nest further MenuItems and carry JobCatalog entries that tie a description to a job
 * id. The Order values fix the element order on the wire, so renumbering them changes the
 * serialized layout.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.Analyze.DataContracts
{
    [DataContract]
    public class Catalog
    {
        [DataMember(Order = 0)]
        public int CatId { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public List<MenuItem> MenuItems { get; set; }
    }

    [DataContract]
    public class JobCatalog
    {
        [DataMember(Order = 1)]
        public int JobCatalogId { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        [DataMember(Order = 3)]
        public int JobId { get; set; }
    }

    [DataContract]
    public class MenuItem
    {
        [DataMember(Order = 0)]
        public string Key { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string OrgId { get; set; }

        [DataMember(Order = 3)]
        public string UoId { get; set; }

        [DataMember(Order = 4)]
        public string PrfId { get; set; }

        [DataMember(Order = 5)]
        public MenuTypes MenuType { get; set; }

        /// <summary>
        /// Self-referencing list, so menus can nest to any depth; the translator always sets it to
        /// a list, which is empty when there are no children.
        /// </summary>
        [DataMember(Order = 6)]
        public List<MenuItem> MenuItems { get; set; }

        [DataMember(Order = 7)]
        public List<JobCatalog> JobsCatalog { get; set; }

    }
}
