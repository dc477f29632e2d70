/*
 * Schedule interval units that CalcularDateFrom steps back through when computing windows.
 */
namespace BusinessLogic.BAM
{
    public enum KpiIntervalType
    {
        Minute,
        Hour,
        Day,
        Week,
    }
}
