/*
 * Data contract holding an activity's business-process id and name, serialized by the WCF data
 * contract serializer in the member order given.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Channels;

namespace ServiceInterface.BusinessProcess.DataContracts.ActivityInfo
{
    [DataContract]
    public class ActivityBpProperties
    {
        [DataMember(Order = 0)]
        public int BpId { get; set; }
        [DataMember(Order = 1)]
        public string BpName { get; set; }




    }


}
