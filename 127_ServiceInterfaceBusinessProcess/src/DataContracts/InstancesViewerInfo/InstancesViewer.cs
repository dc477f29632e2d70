/*
 * Top-level viewer result wrapping a single InboxsView, which is itself a list of InboxView
 * entries.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo
{
    [DataContract]
    public class InstancesViewer
    {
        [DataMember()]
        public InboxsView InboxsView { get; set; }
    }
}
