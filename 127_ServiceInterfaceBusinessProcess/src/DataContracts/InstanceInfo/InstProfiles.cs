/*
 * Wrapper around the list of InstProfile entries held by InstActivity.Profiles; the list stays
 * null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstProfiles
    {
        #region Public Properties

        [DataMember()]
        public List<InstProfile> Profile { get; set; }

        #endregion
    }
}
