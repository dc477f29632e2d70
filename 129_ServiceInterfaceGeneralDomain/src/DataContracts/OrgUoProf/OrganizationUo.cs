/*
 * Links one organization to its operational units, each an OperationalUnitProf carrying its own
 * profile list. A list of these makes up OrgUoProf.Organizations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Organization = ServiceInterface.GeneralDomain.DataContracts.Organization;


namespace ServiceInterface.GeneralDomain.DataContracts.OrgUoProf
{
    [DataContract]
    public class OrganizationUo
    {
        [DataMember(Order = 0)]
        public Organization Organization { get; set; }

        [DataMember(Order = 1)]
        public List<OperationalUnitProf> OperationalUnits { get; set; }
    }
}
