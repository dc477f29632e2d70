/*
 * Data contract that carries one language identifier string as its first serialized member.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts
{
    [DataContract]
    public class Language
    {
        [DataMember(Order = 0)]
        public string LanguageId { get; set; }
    }
}
