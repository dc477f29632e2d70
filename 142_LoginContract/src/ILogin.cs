namespace LoginContract
{
    /// <summary>
    /// Contract of an external login plug-in: the login (049) loads the assemblies of its
    /// ExternalLogin folder and asks the first type implementing this interface to validate the
    /// user's name and password.
    /// </summary>
    public interface ILogin
    {
        bool Validar(string user, string pwd);
    }
}
