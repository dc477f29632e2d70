/*
 * Declares mapping an interface to an implementing type and retrieving reference-type services by
 * type.
 */
namespace BusinessLogic.Common.Interfaces
{
    public interface IServiceLocator
    {
        TClass GetService<TClass>() where TClass : class;
        void RegisterType<TInterface, UClass>() where UClass : TInterface;
    }
}
