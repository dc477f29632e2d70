/*
 * Carries a document's name, title and full content as a byte array, so one message holds the
 * whole file in memory.
 */
using ServiceInterface.TorvaTra.Bases;
using System;
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public class DocumentInfo
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public Byte[] Content { get; set; }

        [DataMember(Order = 3)]
        public string Title { get; set; }
    }
}
