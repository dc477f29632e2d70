/*
 * Response to Logout with no body members of its own; GetDescripcion returns the class name.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class LogoutResponse : ResponseBase
    {

        public override string GetDescripcion()
        {
            return "LogoutResponse";
        }
    }
}
