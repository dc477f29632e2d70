/*
 * Defines an internal BaseException subtype with the fixed Code InvalidToken. Outside this
 * assembly it can only be handled through BaseException or its Code value.
 */
using BusinessLogic.Common.Exceptions;

namespace BusinessLogic.BusinessProcess.Exceptions
{
    internal class InvalidTokenException : BaseException
    {
        #region Public Constructors

        public InvalidTokenException(string pszDescription)
            : base(pszDescription)
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public override string Code
        {
            get { return "InvalidToken"; }
        }

        #endregion Public Properties
    }
}
