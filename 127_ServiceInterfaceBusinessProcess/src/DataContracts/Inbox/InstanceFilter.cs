/*
 * Single filter term on an instance attribute: the attribute id and value, plus an
 * InstanceEvalOperatorType and an InstanceConvertType member.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InstanceFilter
    {
        [DataMember(Order = 0)]
        public string AttributeId { get; set; }

        [DataMember(Order = 1)]
        public string AttributeValue { get; set; }

        [DataMember(Order = 2)]
        public InstanceEvalOperatorType EvalType { get; set; }

        [DataMember(Order = 3)]
        public InstanceConvertType ConvertType { get; set; }
    }
}
