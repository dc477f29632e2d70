/*
 * Response to UsrChangePassword with no body members of its own; GetDescripcion returns the class
 * name.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class UsrChangePasswordResponse : ResponseBase
    {

        public override string GetDescripcion()
        {
            return "UsrChangePasswordResponse";
        }
    }
}
