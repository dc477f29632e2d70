/*
 * Describes a document library by name, description and URL, with its top-level folders as a list
 * of Folder trees; the list has no initializer and is null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class DocumentLibrary
    {
        [DataMember(Order = 0)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string Url { get; set; }

        [DataMember(Order = 3)]
        public List<Folder> Folders { get; set; }
    }
}
