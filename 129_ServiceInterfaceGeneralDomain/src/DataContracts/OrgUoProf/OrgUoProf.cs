/*
 * Root of the tree: a list of organizations, each holding operational units with their profiles.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts.OrgUoProf
{
    [DataContract]
    public class OrgUoProf
    {
        [DataMember(Order = 0)]
        public List<OrganizationUo> Organizations { get; set; }
 }
}
