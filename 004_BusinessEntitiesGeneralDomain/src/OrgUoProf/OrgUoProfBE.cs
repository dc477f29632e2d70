/*
 * Top of a three-level tree: organizations, then operational units, then profiles.
 */
using System.Collections.Generic;

namespace BusinessEntities.GeneralDomain.OrgUoProf
{
    public class OrgUoProfBE
    {
        public List<OrganizationBE> Organizations { get; set; }
   }
}
