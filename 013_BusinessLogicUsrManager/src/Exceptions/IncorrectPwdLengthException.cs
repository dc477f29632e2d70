/*
 * Exception type that hands its description to BaseException and overrides Code with the constant
 * IncorrectPwdLength, for callers that branch on Code.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class IncorrectPwdLengthException: BaseException
    {
        public IncorrectPwdLengthException(string pszDescription) : base(pszDescription)
        {

        }

        public override string Code
        {
          get { return "IncorrectPwdLength"; }
        }
    }
}
