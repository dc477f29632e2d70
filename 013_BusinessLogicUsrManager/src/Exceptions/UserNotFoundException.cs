/*
 * Exception type that passes its description to BaseException and overrides Code with the fixed
 * string UserNotFound.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class UserNotFoundException : BaseException
    {
        public UserNotFoundException(string pszDescription) : base(pszDescription)
        {

        }

        public override string Code
        {
            get { return "UserNotFound"; }
        }
    }
}
