/*
 * Exception type whose Code is the constant InvalidOrgException; the description is passed
 * straight to the BaseException constructor.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class InvalidOrgException : BaseException
    {
        public InvalidOrgException(string pszDescription) : base(pszDescription)
        {

        }
        public override string Code
        {
            get { return "InvalidOrgException"; }
        }
    }
}
