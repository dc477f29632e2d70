/*
 * Operational unit node with its own description, an organization description string and a list of
 * profiles.
 */
using System.Collections.Generic;

namespace BusinessEntities.GeneralDomain.OrgUoProf
{
    public class OperationalUnitBE
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string OrgUoDescription { get; set; }
        public List<ProfileBE> Profiles { get; set; }   
    }
}
