/*
 * Activity of an instance: its int Id and Description, plus the InstProfiles wrapper, which nests
 * the InstFunctions of each profile.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstActivity
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public InstProfiles Profiles { get; set; }

        #endregion
    }
}
