/*
 * Defines a BaseException subtype that forwards its description to the base constructor and
 * reports the constant code InvalidParameter.
 */
namespace BusinessLogic.Common.Exceptions
{
    public class InvalidParameterException : BaseException
    {
        private const string CODE_EXCEP = "InvalidParameter";

        public InvalidParameterException(string pszDesc) : base(pszDesc){

        }

        public override string Code {
            get
            {
                return CODE_EXCEP;
            }
        }

    }
}
