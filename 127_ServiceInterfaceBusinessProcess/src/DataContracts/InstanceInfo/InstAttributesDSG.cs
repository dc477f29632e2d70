/*
 * Wrapper around the list of InstAttributeDSG entries used as Instance.AttributesDSG; the list is
 * null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using ServiceInterface.BusinessProcess.DataContracts.Inbox;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstAttributesDSG
    {
        #region Public Properties

        [DataMember()]
        public List<InstAttributeDSG> AttributeDSG { get; set; }
        #endregion
    }
}
