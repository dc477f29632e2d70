/*
 * Groups one operational unit with a description and the profiles attached to it. A list of these
 * is held by each OrganizationUo, forming the middle level of the tree that GetOrgUoProf returns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceInterface.GeneralDomain.DataContracts.OrgUoProf;


using OperationalUnit = ServiceInterface.GeneralDomain.DataContracts.OperationalUnit;

namespace ServiceInterface.GeneralDomain.DataContracts.OrgUoProf
{
    [DataContract]
    public class OperationalUnitProf
    {

        /// <summary>
        /// The using alias binds this to the top-level DataContracts.OperationalUnit type.
        /// </summary>
        [DataMember(Order = 0)]
        public OperationalUnit OperationalUnit { get; set; }

        [DataMember(Order = 1)]
        public string OrgUoDescription { get; set; }

        [DataMember(Order = 2)]
        public List<Prof> Profiles { get; set; }
    }
}
