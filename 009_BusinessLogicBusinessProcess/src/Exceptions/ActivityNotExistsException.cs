/*
 * Defines a BaseException subtype whose Code is always the fixed string ActivityNotExists. The
 * description argument is only forwarded to the base constructor and does not change the code.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    public class ActivityNotExistsException : BaseException
    {
        #region Public Constructors

        public ActivityNotExistsException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "ActivityNotExists"; }
        }

        #endregion Public Properties
    }
}
