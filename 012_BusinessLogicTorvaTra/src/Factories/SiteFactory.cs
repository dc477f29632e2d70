/*
 * Returns a new SiteBL on each call, built directly without a locator.
 */
using BusinessLogic.TorvaTra.Interfaces;
using BusinessLogic.Common;

namespace BusinessLogic.TorvaTra.Factories
{
    public static class SiteFactory
    {
        public static SiteBL Create()
        {
            return new SiteBL();
        }
    }
}
