/*
 * Package context of a request, serialized in the listed Order: the OrgId, UoId, PrfId and UsrId
 * strings, long ids from PngId through TrxId, a LanguageId, and the two attribute lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ServiceInterface.BusinessProcess.DataContracts.Function
{
    [DataContract()]
    public class Package
    {
        [DataMember(Order = 0)]
        public int Id { get; set; }

        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public string OrgId { get; set; }

        [DataMember(Order = 3)]
        public string UoId { get; set; }

        [DataMember(Order = 4)]
        public string PrfId { get; set; }

        [DataMember(Order = 5)]
        public string UsrId { get; set; }

        /// <summary>
        /// The ids from PngId through TrxId are long here, but InboxProperties and InboxInstance
        /// hold their ids as int, so copying a value across needs an explicit narrowing cast.
        /// </summary>
        [DataMember(Order = 6)]
        public long PngId { get; set; }

        [DataMember(Order = 7)]
        public long VersionId { get; set; }

        [DataMember(Order = 8)]
        public long SubProId { get; set; }

        [DataMember(Order = 9)]
        public long ActId { get; set; }

        [DataMember(Order = 10)]
        public long InsId { get; set; }

        [DataMember(Order = 11)]
        public long PngInsId { get; set; }

        [DataMember(Order = 12)]
        public long FncId { get; set; }

        [DataMember(Order = 13)]
        public long TrxId { get; set; }

        [DataMember(Order = 14)]
        public string LanguageId { get; set; }

        /// <summary>
        /// Both lists are null by default and stay null after deserialization when the message
        /// omits them, so check them before iterating.
        /// </summary>
        [DataMember(Order = 15)]
        public List<JalrevikAttribute> JalrevikAttributes { get; set; }

        [DataMember(Order = 16)]
        public List<DataRiverAttribute> DataRiverAttributes { get; set; }
    }
}
