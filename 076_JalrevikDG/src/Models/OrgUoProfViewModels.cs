/*
 * Nests organizations, their operational units and each unit's profiles into a tree for a view.
 * Profiles carry Default and Selected flags. The id and description pairs sit in a small class for
 * each level. No constructor creates the lists, so each level is null until a caller fills it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Jalrevik.DG.Models
{
    public class OrgUoProfViewModel
    {
        public List<OrganizationUoViewModel> Organizations {get;set;}
    }

    public class OrganizationUoViewModel
    {
        public OrganizationViewModel Organization { get; set; }
        public List<OperationalUnitProfViewModel> OperationalUnits { get; set; }
         
    }

    public class OrganizationViewModel
    {
        public string Id { get; set; }
        public string Description { get; set; }
    }


    public class OperationalUnitProfViewModel
    {
        public OperationalUnitViewModel OperationalUnit { get; set; }

        /// <summary>
        /// A description kept next to the operational unit, separate from the unit's own
        /// Description.
        /// </summary>
        public string OrgUoDescription { get; set; }

        public List<ProfViewModel> Profiles { get; set; }

    }

    public class OperationalUnitViewModel
    {
        public string Id { get; set; }
        public string Description { get; set; }

    }


    public class ProfViewModel
    {
        public ProfileViewModel Profile { get; set; }
        public bool Default { get; set; }
        public bool Selected { get; set; }

    }

    public class ProfileViewModel
    {
        public string Id { get; set; }
        public string Description { get; set; }

    }
}
