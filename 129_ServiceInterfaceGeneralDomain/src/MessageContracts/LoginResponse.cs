/*
 * Login result carrying a session token and a UserInfo with the default profile, operational unit,
 * organization and language. The constructor creates User, and UserInfo creates its four defaults
 * in turn, so code built in memory can fill nested fields directly. GetDescripcion prints the
 * token itself.
 */
using System.ServiceModel;
using ServiceInterface.Common.MessageContracts;
using ServiceInterface.GeneralDomain.DataContracts;
namespace ServiceInterface.GeneralDomain.MessageContracts
{
    [MessageContract]
    public class LoginResponse : ResponseBase
    {
        #region [ -- Response Attributes -- ]

        [MessageBodyMember(Order = 0)]

        public string SessionToken { get; set; }

        private UserInfo m_User;

        [MessageBodyMember(Order = 1)]

        public UserInfo User
        {
            get { return m_User; }
            set { m_User = value; }
        }


        #endregion

        public LoginResponse()
        {
            this.m_User = new UserInfo();
        }

        public override string GetDescripcion()
        {
            return string.Format("SessionToken: {0}", SessionToken);
        }
    }
}
