using BusinessLogic.BusinessProcess.InterfacesNET;
using Jalrevik.UsrSettings;

namespace BusinessLogic.BusinessProcess.WrappersNET
{
    /// <summary>
    /// Adapter that lets callers use the Jalrevik.UsrSettings Tools class through IUsrSettings.
    /// </summary>
    public class UsrSettingsNET : IUsrSettings
    {
        public UsrSettingsNET()
        {
        }

        public string UsrTabsGetWebSiteValue(string pszkey)
        {
            // A new Tools instance is created on every call, so no state is kept between lookups.
            return new Tools().UsrTabsGetWebSiteValue(pszkey);
        }
    }
}
