/*
 * Full detail of one instance: id, description, a user string, start and due dates, two attribute
 * wrappers, the TreeView.BusinessProcess data, an InstActivity and an optional FindInHistoric
 * flag.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using ServiceInterface.BusinessProcess.DataContracts.TreeView;

namespace ServiceInterface.BusinessProcess.DataContracts.InstanceInfo
{
    [DataContract]
    public class Instance
    {
        #region Public Properties

        [DataMember(Order = 0)]
        public int InsId { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string UserInt { get; set; }

        /// <summary>
        /// DateInit and DateDue are non-nullable, so a missing value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember(Order = 3)]
        public System.DateTime DateInit { get; set; }

        [DataMember(Order = 4)]
        public System.DateTime DateDue { get; set; }

        [DataMember(Order = 5)]
        public InstAttributes Attributes { get; set; }
        
        [DataMember(Order = 6)]
        public InstAttributesDSG AttributesDSG { get; set; }

        /// <summary>
        /// The TreeView qualifier is required because a bare BusinessProcess would bind to the
        /// enclosing ServiceInterface.BusinessProcess namespace before the using directive is
        /// consulted.
        /// </summary>
        [DataMember(Order = 7)]
        public TreeView.BusinessProcess BusinessProcessData { get; set; }

        [DataMember(Order = 8)]
        public InstActivity Activity { get; set; }
        
        [DataMember(Order = 9)]
        public bool? FindInHistoric { get; set; }

        #endregion
    }
}
