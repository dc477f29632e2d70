using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.TreeView
{
    /// <summary>
    /// Values are implicit, starting at zero, so inserting a member ahead of others shifts every
    /// later number.
    /// </summary>
    [DataContract]
    public enum MenuItemType
    {
    
        /// <summary>
        /// Inicial_Activity
        /// </summary>
        [EnumMember]
        Initial_Activity,


        /// <summary>
        /// Activity
        /// </summary>
        [EnumMember]
        Activity,

        /// <summary>
        /// MenuItem
        /// </summary>
        [EnumMember]
        MenuItem,

        /// <summary>
        /// AppNet
        /// </summary>
        [EnumMember]
        AppNet




    };
}
