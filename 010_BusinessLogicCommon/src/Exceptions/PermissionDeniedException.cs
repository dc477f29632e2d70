/*
 * Defines a BaseException subtype whose Code is always the constant PermissionDenied.
 */
namespace BusinessLogic.Common.Exceptions
{
    public class PermissionDeniedException: BaseException
    {
        private const string CODE_EXCEP = "PermissionDenied";

        public PermissionDeniedException(string pszDesc) : base(pszDesc)
        {

        }
        /// <summary>
        /// Details go to the base as a params array, so zero or more strings may follow the
        /// description.
        /// </summary>
        public PermissionDeniedException(string pszDescription, params string[] pDetails) : base(pszDescription, pDetails)
        {

        }

        public override string Code
        {
            get
            {
                return CODE_EXCEP;
            }
        }

    }
}
