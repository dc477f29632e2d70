/*
 * Defines a BaseException subtype whose Code is always the fixed string ActivityNotAssigned,
 * whatever description is passed in. The constructor only forwards that description to the base
 * class.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    public class ActivityNotAssignedException : BaseException
    {
        #region Public Constructors

        public ActivityNotAssignedException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "ActivityNotAssigned"; }
        }

        #endregion Public Properties
    }
}
