/*
 * Named profile: a Description and the InstFunctions wrapper, collected by InstProfiles under
 * InstActivity.Profiles.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstProfile
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public string Description { get; set; }

        [DataMember(Order = 1)]
        public InstFunctions functions { get; set; }

        #endregion
    }
}
