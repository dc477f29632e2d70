/*
 * Holds a KPI's schedule settings: an active flag, an interval type and an integer value, with no
 * checks on either.
 */
using System;
namespace BusinessEntities.BAM.KPI
{
    public class KpiSchedule
    {
        public Boolean Active { get; set; }

        public KpiIntervalType IntervalType { get; set; }

        public Int32 Value { get; set; }
    }
}
