/*
 * Places one KPI on a dashboard by its id, the graphic type used to draw it, and a placement
 * string.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class DashboardKPIViewModel
    {
        public int KPI_Id { get; set; }

        public DashboardKpiGraphicType GraphicType { get; set; }

        public string Placement { get; set; }



    }

}
