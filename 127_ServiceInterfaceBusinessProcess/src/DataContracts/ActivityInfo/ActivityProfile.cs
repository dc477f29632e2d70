/*
 * Holds two small data contracts used by ActivityInfo: ActivityProfile gives a profile's id string
 * and its description, and Language pairs a language id with documentation text.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.ActivityInfo
{
    [DataContract]
    public class ActivityProfile
    {
        [DataMember(Order = 0)]
        public string PrfNameId { get; set; }
        [DataMember(Order = 1)]
        public string PrfDescription { get; set; }



    }


    [DataContract]
    public class Language
    {
        [DataMember(Order = 0)]
        public string LanguageId { get; set; }
        [DataMember(Order = 1)]
        public string Documentation { get; set; }






    }


}
