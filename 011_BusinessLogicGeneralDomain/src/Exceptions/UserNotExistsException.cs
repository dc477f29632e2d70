/*
 * Exception raised when a looked-up user id is not found, carrying a message and the fixed code
 * UserNotExists.
 */
namespace BusinessLogic.GeneralDomain.Exceptions
{
    using BusinessLogic.Common.Exceptions;

    public class UserNotExistsException : BaseException
    {
        public UserNotExistsException(string pszDescription)
            : base(pszDescription) { }

        public override string Code
        {
            get { return "UserNotExists"; }
        }
    }
}
