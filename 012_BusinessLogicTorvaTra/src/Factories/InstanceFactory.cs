/*
 * Creates a business-logic IInstance through a new service locator per call, mapping it to
 * Instance and the resource-access IInstance to InstanceDAC before resolving.
 */
using BusinessLogic.TorvaTra.Interfaces;
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;

namespace BusinessLogic.TorvaTra.Factories
{
    public static class InstanceFactory
    {
        public static IInstance Create()
        {
            IServiceLocator locator = new ServiceLocator();
            locator.RegisterType<IInstance, BusinessLogic.TorvaTra.Instance>();
            locator.RegisterType<ResourceAccess.TorvaTra.Interfaces.IInstance, ResourceAccess.TorvaTra.InstanceDAC>();
            return locator.GetService<IInstance>();
        }
    }
}
