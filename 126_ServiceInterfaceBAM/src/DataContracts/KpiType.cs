/*
 * The source a KPI's value comes from. The numbers are explicit because the translator casts the
 * business entity's KPI_Type straight into this enum.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract(Name = "KpiType")]
    public enum KpiType
    {
        [EnumMember(Value = "Jalrevik")]
        Jalrevik = 0,

        [EnumMember(Value = "External_Stored_Procedure")]
        External_Stored_Procedure = 1,

        [EnumMember(Value = "External_Query")]
        External_Query = 2,

        [EnumMember(Value = "Web_Service")]
        Web_Service = 3
    }
}
