/*
 * Data contract describing one activity: its id and description, a Language holding documentation
 * text, its business-process id and name as ActivityBpProperties, and a list of ActivityProfile
 * entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.ActivityInfo
{
    [DataContract]
    public class ActivityInfo
    {
        [DataMember(Order = 0)]
        public int ActId { get; set; }


        [DataMember(Order = 1)]
        public string Description { get; set; }

        [DataMember(Order = 2)]
        public Language Documentation { get; set; }


        [DataMember(Order = 3)]
        public ActivityBpProperties BpProperties { get; set; }




        [DataMember(Order = 4)]
        public List<ActivityProfile> Profiles { get; set; }



    }


}
