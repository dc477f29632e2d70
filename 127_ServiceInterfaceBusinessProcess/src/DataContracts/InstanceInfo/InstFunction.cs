/*
 * Function entry inside an InstProfile, holding an id, descriptive strings, a default marker, a
 * key and an FncPackage, serialized in the listed Order.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class InstFunction
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string type { get; set; }

        [DataMember(Order = 3)]
        public string Remarks { get; set; }

        [DataMember(Order = 4)]
        public string Version { get; set; }

        [DataMember(Order = 5)]
        public string Category { get; set; }

        /// <summary>
        /// Default is a short here but a bool in TreeView.Function, so mapping between the two
        /// needs a rule for which numbers count as true.
        /// </summary>
        [DataMember(Order = 6)]
        public short Default { get; set; }

        [DataMember(Order = 7)]
        public string TypeVertical { get; set; }

        /// <summary>
        /// Image and Definition are typed object, so DataContractSerializer can write only values
        /// whose runtime type it knows, such as primitives or declared known types.
        /// </summary>
        [DataMember(Order = 8)]
        public object Image { get; set; }

        [DataMember(Order = 9)]
        public object Definition { get; set; }

        [DataMember(Order = 10)]
        public string Key { get; set; }

        [DataMember(Order = 11)]
        public FncPackage Package { get; set; }

        #endregion
    }
}
