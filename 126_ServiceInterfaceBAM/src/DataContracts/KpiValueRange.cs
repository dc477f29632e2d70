/*
 * One band of a KPI's value scale, from Min to Max, tagged Normal, Alert or Critical. It is built
 * from the values in the source's action plan.
 */
using System;
using System.Runtime.Serialization;

using BusinessEntities.BAM.KPI;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract]
    public class KpiValueRange
    {
        [DataMember(Order = 0)]
        public KpiValueType Type { get; set; }
        [DataMember(Order = 1)]
        public int Min { get; set; }
        [DataMember(Order = 2)]
        public int Max { get; set; }
    }
}
