/*
 * Session check contract: the request names a user and a GUID string and the reply returns a
 * boolean Result; GetDescripcion prints both, e.g. "UsrId:u1 - GUID:g1 ".
 */
using ServiceInterface.TorvaTra.Bases;
using System;
using System.ServiceModel;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    [MessageContract]
    public class ValidateSessionRequest : RequestBase
    {
        [MessageBodyMember]
        public string UsrId { get; set; }
        [MessageBodyMember]
        public string GUID { get; set; }
        public override string GetDescripcion()
        {
            return String.Format("UsrId:{0} - GUID:{1} ", UsrId, GUID);
        }
    }

    [MessageContract]
    public class ValidateSessionResponse
    {
        [MessageBodyMember]
        public bool Result { get; set; }
    }
}
