/*
 * Defines a BaseException subtype that passes its description to the base constructor and always
 * reports the code ExpiredSession.
 */
namespace BusinessLogic.Common.Exceptions
{
    public class ExpiredSessionException: BaseException
    {
        public ExpiredSessionException(string pszDescription) : base(pszDescription)
        {
        }
        
        public override string Code
        {
            get
            {
                return "ExpiredSession";
            }
        }
    }
}
