/*
 * Describes a dashboard by id, name, layout id and layout HTML, with the KPIs placed on it. The
 * constructor creates an empty KPI list so callers can add to it directly.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class DashboardViewModel
    {
        public DashboardViewModel()
        {
            DashboardKPIs = new List<DashboardKPIViewModel>();
        }
        public int DashboardId { get; set; }
        public string Name { get; set; }
        public int LayoutId { get; set; }
        public string LayoutHtml { get;  set; }

        public List<DashboardKPIViewModel> DashboardKPIs { get; set; }

    }
}
