/*
 * One attribute of an instance, tagged with its PngInstanceId, holding string Id, Value and
 * UserAttribute and an optional ExtendedValue byte array; InstAttributes collects these.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstAttribute
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public int PngInstanceId { get; set; }

        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 2)]
        public string Value { get; set; }

        [DataMember(Order = 3)]
        public string UserAttribute { get; set; }

        [DataMember(Order = 4)]
        public byte[] ExtendedValue { get; set; }

        #endregion
    }
}
