/*
 * Response to UsrGetOneUser carrying one User contract with its names, e-mail, picture and
 * definition bytes, and timestamps. GetDescripcion returns a fixed label rather than any user
 * data.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;



namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class UsrGetOneUserResponse : ResponseBase
    {

        [MessageBodyMember(Order = 0)]
        public User User{ get; set; }

        #region [ -- Methods and Functions Definition -- ]

        public override string GetDescripcion()
        {
            return "UsrGetOneUser response";
        }

        #endregion
    }
}
