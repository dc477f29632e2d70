/*
 * Paging state held in InboxProperties.Pages: item, page and per-page counts plus the current
 * page; RecordsCount is marked not required, so it stays 0 when a message lacks it.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Inbox
{
    [DataContract]
    public class InboxPagesInfo
    {
        [DataMember(Order = 0)]
        public int ItemsCount { get; set; }

        [DataMember(Order = 1)]
        public int PagesCount { get; set; }

        [DataMember(Order = 2)]
        public int RowsByPage { get; set; }

        [DataMember(Order = 3)]
        public int CurrentPage { get; set; }

        /// <summary>
        /// Cantidad de registros.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false)]
        public int RecordsCount { get; set; }
    }
}
