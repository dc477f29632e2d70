/*
 * Credential request that derives from RequestBase rather than AuthenticatedRequestBase and adds a
 * password. GetDescripcion prints only UsrId and leaves the password out.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class LoginRequest : RequestBase
    {

        #region [ -- Request Attributes -- ]

        [MessageBodyMember(Order = 0)]

        public string UsrPwd { get; set; }

        #endregion


        public override string GetDescripcion()
        {
            return string.Format("UsrId: {0}", UsrId);
        }
    }
}
