/*
 * Wrapper around the list of InstanceView summaries held by InboxView.Instances; the list stays
 * null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo
{
    [DataContract]
    public class InstancesView
    {
        #region Public Properties

        [DataMember()]
        public List<InstanceView> Instance { get; set; }

        #endregion
    }
}
