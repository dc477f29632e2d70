/*
 * Exception raised when a user has no organization, unit and profile assignment, reporting the
 * code ProfilesNotAssigned.
 */
namespace BusinessLogic.GeneralDomain.Exceptions
{
    using BusinessLogic.Common.Exceptions;

    public class ProfilesNotAssignedException : BaseException
    {
        public ProfilesNotAssignedException(string pszDescription)
            : base(pszDescription) { }

        public override string Code
        {
            get { return "ProfilesNotAssigned"; }
        }
    }
}
