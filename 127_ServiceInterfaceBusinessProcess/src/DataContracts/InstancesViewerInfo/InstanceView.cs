/*
 * Summary of one instance for the viewer: its id and description, the int ActivityId, SubProId,
 * PngId and VersionId, and the OrgId, UoId and PrfId strings, serialized in the listed Order.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstancesViewerInfo
{
    [DataContract]
    public class InstanceView
    {
        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public int ActivityId { get; set; }

        [DataMember(Order = 3)]
        public int SubProId { get; set; }

        [DataMember(Order = 4)]
        public int PngId { get; set; }

        [DataMember(Order = 5)]
        public int VersionId { get; set; }

        [DataMember(Order = 6)]
        public string OrgId { get; set; }
        
        [DataMember(Order = 7)]
        public string UoId { get; set; }

        [DataMember(Order = 8)]
        public string PrfId { get; set; }
    }
}
