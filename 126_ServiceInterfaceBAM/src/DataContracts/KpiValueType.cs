/*
 * The severity of a value range. The translator casts source numbers into it, so Normal is 0,
 * Alert 1 and Critical 2.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract(Name = "KpiValueType")]
    public enum KpiValueType
    {
        [EnumMember(Value = "Normal")]
        Normal,

        [EnumMember(Value = "Alert")]
        Alert,

        [EnumMember(Value = "Critical")]
        Critical
    }
}
