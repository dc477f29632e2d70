/*
 * Holds one KPI result at a given date as a float, with an integer Cantidad alongside it.
 */
using System;
namespace BusinessEntities.BAM.KPI
{
    public class Kpi_Value
    {
        public DateTime ValueDate { get; set; }

        public float Result { get; set; }

        public Int32 Cantidad { get; set; }
    }
}
