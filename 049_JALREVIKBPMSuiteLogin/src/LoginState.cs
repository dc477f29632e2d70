/*
 * Numeric login outcome codes; Login also uses 12 and 13, which have no member here.
 */
namespace JALREVIK.BPMSuite.Login
{
	public enum LoginState
	{
		LoggedOk = 0,
		AccountLocked = 1,
		PasswordExpired = 2,
		AccountExpired = 3,
		InvalidPassword = 4,
		ServerUnavailable = 5,
		UnknownUser = 6,
		ServerError = 7,
		ServerExpired = 8,
		UnasignedProfile = 9,
		AccessDenied = 10
	}
}
