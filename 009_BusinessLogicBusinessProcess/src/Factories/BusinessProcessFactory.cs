/*
 * Builds an IBusinessProcessBL by mapping it to BusinessProcessBL and mapping IBusinessProcess to
 * BusinessProcessDAC in a fresh ServiceLocator, then resolving the BL interface.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class BusinessProcessFactory
    {
        public static IBusinessProcessBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IBusinessProcessBL, BusinessProcessBL>();
            poContainer.RegisterType<IBusinessProcess, BusinessProcessDAC>();
            // Resolution happens only after both registrations, and the locator is discarded when
            // Create returns.
            return poContainer.GetService<IBusinessProcessBL>();
        }
    }
}
