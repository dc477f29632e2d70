/*
 * Defines a BaseException subtype with a description-only constructor and the fixed code
 * InvalidSession, the same for every instance.
 */
namespace BusinessLogic.Common.Exceptions
{
    public class InvalidSessionException : BaseException
    {
        public InvalidSessionException(string pszDescription) : base(pszDescription)
        {
        }
        public override string Code
        {
            get
            {
                return "InvalidSession";
            }
        }
    }
}
