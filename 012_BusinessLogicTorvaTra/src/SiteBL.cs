/*
 * Adds a site by passing the package's language, a title and a URL to a JalrevikSharepointDAC
 * created anew on each call, and returns its result.
 */
using BusinessLogic.Common;
using BusinessLogic.TorvaTra.Interfaces;
using BusinessLogic.TorvaTra.Factories;
using BusinessEntities.TorvaTra.Instance;
using BusinessEntities.BusinessProcess.Function;


namespace BusinessLogic.TorvaTra
{
    public class SiteBL : BaseBL
    {
            public bool AddSite(PackageBE poPkgBE, string pszTitle, string pszSiteUrl)
            {
                try
                {
                    ResourceAccess.TorvaTra.JalrevikSharepointDAC oDAC = new ResourceAccess.TorvaTra.JalrevikSharepointDAC();
                    return oDAC.AddSite(poPkgBE.LanguageId, pszTitle, pszSiteUrl);
                }
                catch (ResourceAccess.TorvaTra.Exceptions.ServiceManagerNotConfiguredException)
                {

                    // Only the resource-access ServiceManagerNotConfiguredException is translated,
                    // into the business-logic one with a fixed description; any other exception,
                    // including the one raised by a null package, propagates unchanged.
                    throw new BusinessLogic.TorvaTra.Exceptions.ServiceManagerNotConfiguredException("ServiceManagerNotConfigured");
                }
            }
    }
}
