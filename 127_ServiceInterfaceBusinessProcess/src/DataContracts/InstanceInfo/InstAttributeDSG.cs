/*
 * Plain id and value string pair, collected by InstAttributesDSG into the AttributesDSG member of
 * an Instance.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstAttributeDSG
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public string Id { get; set; }

        [DataMember(Order = 1)]
        public string Value { get; set; }

        #endregion
    }
}
