/*
 * Enums sent on the wire as their EnumMember strings rather than their member names; JobTypes
 * selects the job lookup and CatalogTypes the kind of catalog tree.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.Analyze.DataContracts
{
    [DataContract]
    public enum JobTypes
    {
        [EnumMember(Value = "ANALIZE")] Analyze,

        [EnumMember(Value = "SENSOR")] Sensor
    }

    [DataContract]
    public enum CatalogTypes
    {
        [EnumMember(Value = "ANALIZE")] Analyze,

        [EnumMember(Value = "SENSOR")] Sensor
    }

    [DataContract]
    public enum MenuTypes
    {
        /// <summary>
        /// The numeric values 0 and 1 matter here, because the translator fills MenuType with an
        /// integer cast.
        /// </summary>
        [EnumMember(Value = "MenuJob")] MenuJob,

        [EnumMember(Value = "MenuItem")] MenuItem
    }
}
