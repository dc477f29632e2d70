/*
 * One inbox in the viewer: its InstancesView list wrapper and a FindInHistoric flag that defaults
 * to false.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo
{
    [DataContract]
    public class InboxView
    {
        [DataMember(Order = 0)]
        public InstancesView Instances { get; set; }
        [DataMember(Order = 1)]
        public bool FindInHistoric { get; set; }
    }
}
