/*
 * Builds an IInboxBL from a new ServiceLocator in which IInboxBL maps to InboxBL and IInbox maps
 * to InboxDAC. The interface is resolved only after both registrations.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class InboxFactory
    {
        public static IInboxBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IInboxBL, InboxBL>();
            poContainer.RegisterType<IInbox, InboxDAC>();
            return poContainer.GetService<IInboxBL>();
        }
    }
}
