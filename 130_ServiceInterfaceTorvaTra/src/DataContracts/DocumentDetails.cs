/*
 * Describes one stored document for list and search replies: its name, title, type, size as a long
 * and a Guid key, with Order fixing the wire sequence of the five members.
 */
using System;
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class DocumentDetails
    {
        [DataMember(Order = 0)]
        public string Name { get; set; }

        [DataMember(Order = 1)]
        public string Title { get; set; }

        [DataMember(Order = 2)]
        public string Type { get; set; }

        [DataMember(Order = 3)]
        public long Size { get; set; }

        [DataMember(Order = 4)]
        public Guid Guid { get; set; }
    }
}
