/*
 * Message contracts for cancelling an activity: a plain request with no body members of its own, a
 * boolean reply, and two variants that add a transaction Guid to the body, the token variant also
 * putting a string Token in a SOAP header.
 */
using System;
using System.ServiceModel;
using ServiceInterface.TorvaTra.Bases;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    [MessageContract]
    public class ActivityCancelRequest : RequestBase
    {
        public override string GetDescripcion()
        {
            return string.Format("ActivityCancelRequest");
        }
    }

    [MessageContract]
    public class ActivityCancelResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }

    [MessageContract]
    public class ActivityCancelSecureRequest : ActivityCancelRequest
    {
        [MessageBodyMember(Order = 0)]
        public Guid SecureTrxID { get; set; }
    }

    [MessageContract]
    public class ActivityCancelTokenRequest : ActivityCancelRequest
    {
        [MessageHeader()]
        public string Token { get; set; }

        [MessageBodyMember(Order = 0)]
        public Guid? SecureTrxID { get; set; }
    }

}
