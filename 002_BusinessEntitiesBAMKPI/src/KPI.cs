/*
 * Plain data object for one KPI: its id and name, recorded values, chosen graphics and schedule.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities.BAM.KPI
{
    public class KPI
    {
        public Int32 Id { get; set; }

        public String Name { get; set; }

        public List<Kpi_Value> Values { get; set; }
        private List<Kpi_Graphic> m_GraphicsSelected;
        public List<Kpi_Graphic> GraphicsSelected
        {
            get
            {
                // Creates the list on first read so callers can add graphics without a null check;
                // Values has no such guard and stays null until set.
                if (m_GraphicsSelected == null)
                {
                    m_GraphicsSelected = new List<Kpi_Graphic>();
                }
                return m_GraphicsSelected;
            }
            set { m_GraphicsSelected = value; }
        }

        public KpiSchedule Schedule { get; set; }
    }
}
