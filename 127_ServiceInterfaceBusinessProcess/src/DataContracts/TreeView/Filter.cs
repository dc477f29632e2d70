/*
 * Filter term attached to BPProperties: an int FilterId, the attribute id and value, and EvalType
 * as a plain string, whereas InstanceFilter types it as InstanceEvalOperatorType.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    [DataContract]
    public class Filter
    {
        [DataMember(Order = 0)]
        public int FilterId { get; set; }

        [DataMember(Order = 1)]
        public string AttributeId { get; set; }

        [DataMember(Order = 2)]
        public string AttributeValue { get; set; }

        [DataMember(Order = 3)]
        public string EvalType { get; set; }
    }
}
