/*
 * Wrapper around a list of Instance details under the InstanceInfo member; the list stays null
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstancesInfo
    {
        #region Public Properties

        [DataMember()]
        public List<Instance> InstanceInfo { get; set; }
        #endregion
    }
}
