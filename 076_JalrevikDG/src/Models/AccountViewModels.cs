using System;
using System.Collections.Generic;

namespace Jalrevik.DG.Models
{
    /// <summary>
    /// The signed-in user of the suite: kept as JSON in the forms ticket (Windows sign-in) or in the
    /// claim of this type's name (cookie sign-in).
    /// </summary>
    public class LoginViewModel
    {
        public string UsrId { get; set; }
        public string SessionToken { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string LanguageId { get; set; }
        public bool HasPicture { get; set; }
    }

    public class BAMViewModels
    {
        public List<KPI> KPIList { get; set; }
        public DashboardViewModel DashboardView { get; set; }
    }

    public class CubeShowExistsResponse
    {
        public int Exists { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
