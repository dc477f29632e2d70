/*
 * Authenticated request for UsrGetOneUser with no added members; GetDescripcion formats the
 * inherited UsrId.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class UsrGetOneUserRequest : AuthenticatedRequestBase
    {

        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}", UsrId);
        }
    }
}
