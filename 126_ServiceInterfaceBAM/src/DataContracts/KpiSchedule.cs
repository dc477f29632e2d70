/*
 * A KPI schedule: an active flag and an interval given as a unit plus a Value. It is left at
 * false, Minute and 0 when the source has no schedule.
 */
using System.Runtime.Serialization;

using BusinessEntities.BAM.KPI;

namespace ServiceInterface.BAM.DataContracts
{
    [DataContract]
    public class KpiSchedule
    {
        [DataMember(Order = 0)]
        public bool Active { get; set; }
        [DataMember(Order = 1)]
        public KpiIntervalType IntervalType { get; set; }
        [DataMember(Order = 2)]
        public int Value { get; set; }
    }
}
