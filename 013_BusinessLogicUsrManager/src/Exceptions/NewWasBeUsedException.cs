/*
 * Exception type whose Code is the constant NewWasBeUsed; its only constructor forwards the
 * description to BaseException.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class NewWasBeUsedException : BaseException
    {
        public NewWasBeUsedException(string pszDescription) : base(pszDescription)
        {

        }

        public override string Code
        {
            get { return "NewWasBeUsed"; }
        }
    }
}
