/*
 * The three views a KPI can be drawn in; each value serializes under its own member name.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    public enum KpiGraphicType
    {
        [EnumMember(Value = "RealTime")]
        RealTime,

        [EnumMember(Value = "Historical")]
        Historical,

        [EnumMember(Value = "Mobile")]
        Mobile
    }
}
