/*
 * Holds a list of dashboard view models, which the constructor starts empty so views can iterate
 * it without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class BAMMenuViewModel
    {
        public BAMMenuViewModel()
        {
            MenuItems = new List<DashboardViewModel>();
        }
        public List<DashboardViewModel> MenuItems { get; set; }
    }
}
