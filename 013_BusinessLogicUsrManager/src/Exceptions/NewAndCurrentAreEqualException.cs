/*
 * Exception type that forwards its description to BaseException and reports the fixed Code
 * NewAndCurrentAreEqual, for callers that branch on Code.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.UsrManager.Exceptions
{
    public class NewAndCurrentAreEqualException: BaseException
    {
        public NewAndCurrentAreEqualException(string pszDescription) : base(pszDescription)
        {

        }
        public override string Code
        {
          get { return "NewAndCurrentAreEqual"; }
        }
    }
}
