/*
 * A recursive folder node: each Folder gives its name and URL and holds its child folders, so a
 * library's tree can nest to any depth.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class Folder
    {
        [DataMember(Order = 0)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Url { get; set; }

        [DataMember(Order = 2)]
        public List<Folder> Folders { get; set; }
    }
}
