/*
 * Header of an Inbox, serialized in the listed Order: numeric ids with their descriptions,
 * activity type strings, the OrgId, UoId and PrfId strings, and nested InboxPagesInfo and
 * InboxConfig.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxProperties
    {
        /// <summary>
        /// PngId, VersionId, SubProId and ActId are int here but long in Package, so values copied
        /// from Package need an explicit narrowing cast.
        /// </summary>
        [DataMember(Order = 0)]
        public int PngId { get; set; }

        [DataMember(Order = 1)]
        public int VersionId { get; set; }

        [DataMember(Order = 2)]
        public string PngDescription { get; set; }

        [DataMember(Order = 3)]
        public int SubProId { get; set; }

        [DataMember(Order = 4)]
        public int ActId { get; set; }

        [DataMember(Order = 5)]
        public string ActDescription { get; set; }

        [DataMember(Order = 6)]
        public string ActType { get; set; }

        [DataMember(Order = 7)]
        public string ActExecutionType { get; set; }

        [DataMember(Order = 8)]
        public string OrgId { get; set; }

        [DataMember(Order = 9)]
        public string UoId { get; set; }

        [DataMember(Order = 10)]
        public string PrfId { get; set; }

        /// <summary>
        /// Pages and Config are references and stay null unless the sender sets them.
        /// </summary>
        [DataMember(Order = 11)]
        public InboxPagesInfo Pages { get; set; }

        [DataMember(Order = 12)]
        public InboxConfig Config { get; set; }
    }
}
