/*
 * Defines an internal BaseException subtype with the fixed Code TrxIdNotFound. Outside this
 * assembly it can only be handled through BaseException or its Code value.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    internal class TrxIdNotFoundException : BaseException
    {
        #region Public Constructors

        public TrxIdNotFoundException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "TrxIdNotFound"; }
        }

        #endregion Public Properties
    }
}
