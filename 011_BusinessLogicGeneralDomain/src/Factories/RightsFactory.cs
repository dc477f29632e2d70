/*
 * Builds a business IRights by registering Rigths and the data-access RightsDAC in a fresh
 * ServiceLocator, then resolving the business interface.
 */
namespace BusinessLogic.GeneralDomain.Factories
{
    using BusinessLogic.Common;
    using BusinessLogic.GeneralDomain.Interfaces;

    using ResourceAccess.GeneralDomain;

    public class RightsFactory
    {
        /// <summary>
        /// Creación del objeto a través del service locator
        /// </summary>
        public static IRights Create()
        {
            ServiceLocator oServiceLocator = new ServiceLocator();

            ((BusinessLogic.Common.Interfaces.IServiceLocator)oServiceLocator).RegisterType<IRights, Rigths>();

            ((BusinessLogic.Common.Interfaces.IServiceLocator)oServiceLocator).RegisterType<ResourceAccess.GeneralDomain.Interfaces.IRights, RightsDAC>();

            // Each call creates a new locator and a new instance. Rigths takes the data-access
            // IRights in its constructor, so both registrations come before this call.
            return ((BusinessLogic.Common.Interfaces.IServiceLocator)oServiceLocator).GetService<IRights>();
        }
    }
}
