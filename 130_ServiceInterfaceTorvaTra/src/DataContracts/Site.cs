/*
 * Data-contract node for a site tree, holding title, description and document libraries; Order
 * fixes the serialized element sequence.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]

    public class Site
    {
        [DataMember(Order = 0)]
        public string Title { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public System.Collections.Generic.List<DocumentLibrary> DocumentLibraries { get; set; }

        /// <summary>
        /// Self-referencing list nests sub-sites to any depth.
        /// </summary>
        [DataMember(Order = 3)]
        public System.Collections.Generic.List<Site> Sites { get; set; }

    }
}
