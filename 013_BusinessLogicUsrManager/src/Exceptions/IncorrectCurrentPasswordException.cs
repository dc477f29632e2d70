/*
 * Exception type whose Code is always the fixed string IncorrectCurrentPassword; the constructor
 * passes its description unchanged to BaseException.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class IncorrectCurrentPasswordException: BaseException
    {
        public IncorrectCurrentPasswordException(string pszDescription) : base(pszDescription)
        {

        }
        public override string Code
        {
          get { return "IncorrectCurrentPassword"; }
        }
    }
}
