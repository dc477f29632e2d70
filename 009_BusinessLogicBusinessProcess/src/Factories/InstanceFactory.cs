/*
 * Builds the IInboxInstanceBL service, not an IInstance. It maps IInboxInstanceBL to
 * InboxInstanceBL and IInstance to InstanceDAC in a fresh ServiceLocator, then resolves it.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class InstanceFactory
    {
        public static IInboxInstanceBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IInboxInstanceBL, InboxInstanceBL>();
            poContainer.RegisterType<IInstance, InstanceDAC>();
            return poContainer.GetService<IInboxInstanceBL>();
        }
    }
}
