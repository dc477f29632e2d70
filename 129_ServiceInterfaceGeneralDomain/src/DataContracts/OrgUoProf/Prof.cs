/*
 * Pairs a Profile with a boolean Default flag; lists of these hang off each OperationalUnitProf.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts.OrgUoProf
{
    [DataContract]
    public class Prof
    {
        [DataMember(Order = 0)]
        public Profile Profile { get; set; }

        [DataMember(Order = 1)]
        public bool Default { get; set; }
    }
}
