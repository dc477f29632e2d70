/*
 * Defines an internal BaseException subtype with the fixed Code InstanceLocked. Being internal, it
 * can be thrown and caught by name only inside this assembly.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    internal class InstanceLockedException : BaseException
    {
        #region Public Constructors

        public InstanceLockedException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "InstanceLocked"; }
        }

        #endregion Public Properties
    }
}
