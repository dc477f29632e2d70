/*
 * Integer and flag settings serialized in the listed Order; ISPAState is an int here but a byte in
 * InboxInstance, so values outside 0 to 255 do not survive a cast between the two.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxExtendedProperties
    {
        [DataMember(Order = 0)]
        public int ISPAState { get; set; }

        [DataMember(Order = 1)]
        public int InsId { get; set; }

        [DataMember(Order = 2)]
        public int InsWhere { get; set; }

        [DataMember(Order = 3)]
        public int pInsOrder { get; set; }

        [DataMember(Order = 4)]
        public int pInsDirection { get; set; }

        [DataMember(Order = 5)]
        public bool pUseHistorical  { get; set; }
    }
}
