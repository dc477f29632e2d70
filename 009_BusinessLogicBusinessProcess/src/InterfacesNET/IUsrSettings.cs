namespace BusinessLogic.BusinessProcess.InterfacesNET
{
    /// <summary>
    /// Abstraction over the user settings tool, so callers do not depend on Jalrevik.UsrSettings
    /// directly.
    /// </summary>
    public interface IUsrSettings
    {
        string UsrTabsGetWebSiteValue(string pszkey);
    }
}
