using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    /// <summary>
    /// Code returns the name of this exception, so it can be told apart from InvalidOrgException by Code
    /// alone.
    /// </summary>
    public class UserAlreadyExistsException: BaseException
    {
        public UserAlreadyExistsException(string pszDescription)
            : base(pszDescription)
        {
        }

        public override string Code
        {
            get { return "UserAlreadyExistsException"; }
        }

    }
}
