/*
 * Defines a public BaseException subtype with the fixed Code InstanceUnLocked. The constructor
 * only forwards the description to the base class, so the code never varies.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    public class InstanceUnLockedException : BaseException
    {
        #region Public Constructors

        public InstanceUnLockedException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "InstanceUnLocked"; }
        }

        #endregion Public Properties
    }
}
