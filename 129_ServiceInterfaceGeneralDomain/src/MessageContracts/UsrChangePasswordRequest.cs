/*
 * Authenticated request for UsrChangePassword carrying the current and new passwords as body
 * members 0 and 1. GetDescripcion formats only UsrId, so neither password appears in the
 * description text.
 */
using System.ServiceModel;
using ServiceInterface.GeneralDomain.DataContracts;
using ServiceInterface.Common.MessageContracts;

namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class UsrChangePasswordRequest : AuthenticatedRequestBase
    {
        #region [ -- Request Attributes -- ]

        [MessageBodyMember(Order = 0)]
        public string CurrentPassword { get; set; }

        [MessageBodyMember(Order = 1)]
        public string NewPassword { get; set; }

        #endregion

        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}", UsrId);
        }
    }
}
