using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    /// <summary>
    /// Code returns the same string as InvalidOrgException, so the two cannot be told apart by Code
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
            get { return "InvalidOrgException"; }
        }

    }
}
