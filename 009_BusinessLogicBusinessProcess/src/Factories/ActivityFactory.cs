/*
 * Builds an IActivityBL by registering ActivityBL and the ActivityDAC data-access class in a new
 * ServiceLocator, then resolving the BL interface from it.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class ActivityFactory
    {
        public static IActivityBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            // Both mappings are registered before GetService runs, and each Create call builds its
            // own locator.
            poContainer.RegisterType<IActivityBL, ActivityBL>();
            poContainer.RegisterType<IActivity, ActivityDAC>();
            return poContainer.GetService<IActivityBL>();
        }
    }
}
