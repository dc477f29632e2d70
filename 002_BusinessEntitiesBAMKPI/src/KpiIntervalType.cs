/*
 * Lists the time units a KPI schedule's interval can be expressed in.
 */
namespace BusinessEntities.BAM.KPI
{
    public enum KpiIntervalType
    {
        Minute, Hour, Day, Week
    }
}
