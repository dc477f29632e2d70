/*
 * Data contract pairing a profile's string identifier with its description, used by Prof and
 * UserInfo.
 */
using System.Runtime.Serialization;

namespace ServiceInterface.GeneralDomain.DataContracts
{
    [DataContract]
    public class Profile
    {

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
