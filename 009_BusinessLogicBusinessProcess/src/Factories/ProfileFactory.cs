/*
 * Builds an IBusinessProcessProfileBL by mapping it to BusinessProcessProfileBL and mapping
 * IBusinessProcessProfile to BusinessProcessProfileDAC in a fresh ServiceLocator.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class ProfileFactory
    {
        public static IBusinessProcessProfileBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IBusinessProcessProfileBL, BusinessProcessProfileBL>();
            poContainer.RegisterType<IBusinessProcessProfile, BusinessProcessProfileDAC>();
            // Both mappings must be in place before this call, and the locator lives only for this
            // Create call.
            return poContainer.GetService<IBusinessProcessProfileBL>();
        }
    }
}
