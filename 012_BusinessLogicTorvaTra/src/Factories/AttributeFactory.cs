/*
 * Builds a new service locator on every call, maps IAttribute to this assembly's Attribute class,
 * and returns the resolved object.
 */
using BusinessLogic.Common;
using BusinessLogic.Common.Interfaces;
using BusinessLogic.TorvaTra.Interfaces;

namespace BusinessLogic.TorvaTra.Factories
{
    public static class AttributeFactory
    {
        public static IAttribute Create()
        {
            IServiceLocator locator = new ServiceLocator();
            locator.RegisterType<IAttribute, BusinessLogic.TorvaTra.Attribute>();
            return locator.GetService<IAttribute>();
        }
    }
}
