/*
 * Builds an IInstAttributeBL from a new ServiceLocator in which IInstAttributeBL maps to
 * InstAttributeBL and IInstAttribute maps to InstAttributeDAC.
 */
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using ResourceAccess.BusinessProcess;
using ResourceAccess.BusinessProcess.Interfaces;

namespace BusinessLogic.BusinessProcess.Factories
{
    public static class InstAttributeFactory
    {
        public static IInstAttributeBL Create()
        {
            IServiceLocator poContainer = new ServiceLocator();
            poContainer.RegisterType<IInstAttributeBL, InstAttributeBL>();
            poContainer.RegisterType<IInstAttribute, InstAttributeDAC>();
            // Each call gets a separate locator, so registrations are not shared between calls.
            return poContainer.GetService<IInstAttributeBL>();
        }
    }
}
