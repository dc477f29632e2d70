/*
 * Seven data-type tags, exposed as data-contract enum members serialized by name, so renaming or
 * removing one changes the wire contract.
 */
using System;
using System.Runtime.Serialization;

namespace ServiceInterface.TorvaTra.DataContracts
{
    [DataContract]
    public enum AttributeExtValDataType
    {
        [EnumMember]
        Binary,
        [EnumMember]
        String,
        [EnumMember]
        Long,
        [EnumMember]
        Integer,
        [EnumMember]
        Double,
        [EnumMember]
        DateTime,
        [EnumMember]
        Boolean
    }
}
