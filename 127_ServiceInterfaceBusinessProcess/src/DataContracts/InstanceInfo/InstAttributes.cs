/*
 * Wrapper whose single list member lets an Instance carry its InstAttribute entries as one nested
 * contract element; the list is null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using ServiceInterface.BusinessProcess.DataContracts.Inbox;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstAttributes
    {
        #region Public Properties

        [DataMember()]
        public List<InstAttribute> Attribute { get; set; }
        #endregion
    }
}
