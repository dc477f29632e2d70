/*
 * Describes one graphic chosen for a KPI, with a string id, a name and a type of real-time,
 * historical or mobile.
 */
using System;
namespace BusinessEntities.BAM.KPI
{
    public enum KpiGraphicType
    {
        RealTime,
        Historical,
        Mobile
    }
    public class Kpi_Graphic
    {
        public String Id { get; set; }

        public String Name { get; set; }

        public KpiGraphicType Type { get; set; }
    }
}
