/*
 * The unit of a KPI schedule interval. Translators cast numbers into this enum, so Minute is 0,
 * Hour 1, Day 2 and Week 3.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract(Name = "KpiIntervalType")]
    public enum KpiIntervalType
    {
        [EnumMember(Value = "Minute")]
        Minute,

        [EnumMember(Value = "Hour")]
        Hour,

        [EnumMember(Value = "Day")]
        Day,

        [EnumMember(Value = "Week")]
        Week
    }
}
