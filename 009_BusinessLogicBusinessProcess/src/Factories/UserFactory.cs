/*
 * Builds an IUserBL by mapping it to UserBL and mapping IUser to UserDAC in a fresh
 * ServiceLocator, then resolving the BL interface after both registrations.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class UserFactory
    {
        public static IUserBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IUserBL, UserBL>();
            poContainer.RegisterType<IUser, UserDAC>();
            return poContainer.GetService<IUserBL>();
        }
    }
}
