/*
 * Wrapper around the list of InboxView entries that InstancesViewer exposes as its single member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo
{
    [DataContract]
    public class InboxsView
    {
        #region Public Properties

        [DataMember()]
        public List<InboxView> Inboxs { get; set; }

        #endregion
    }
}
