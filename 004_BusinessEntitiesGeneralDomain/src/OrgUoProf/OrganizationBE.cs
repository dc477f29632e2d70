/*
 * Organization node with id and description, holding the list of operational units below it.
 */
using System.Collections.Generic;


namespace BusinessEntities.GeneralDomain.OrgUoProf
{
    public class OrganizationBE
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public List<OperationalUnitBE> OperationalUnits { get; set; }
  
    }
}
