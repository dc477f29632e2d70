/*
 * Adds the session token that ValidateSession checks together with the caller's remote IP address.
 */
using System.ServiceModel;

namespace ServiceInterface.Common.MessageContracts
{
    [MessageContract]
    public abstract class AuthenticatedRequestBase : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public string SessionToken
        { get; set; }
    }
}
