using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BusinessLogic.Common.Interfaces;

namespace BusinessLogic.Common
{
    /// <summary>
    /// Small container of the factories: an interface registered with its class; resolving
    /// builds the class through its widest constructor whose parameters are all registered
    /// (constructor injection, e.g. InboxBL(IInbox)).
    /// </summary>
    public class ServiceLocator : IServiceLocator
    {
        private readonly Dictionary<Type, Type> m_Types = new Dictionary<Type, Type>();

        public void RegisterType<TInterface, UClass>() where UClass : TInterface
        {
            m_Types[typeof(TInterface)] = typeof(UClass);
        }

        public TClass GetService<TClass>() where TClass : class
        {
            return (TClass)Resolve(typeof(TClass));
        }

        private object Resolve(Type pType)
        {
            Type oClass;
            if (!m_Types.TryGetValue(pType, out oClass))
                throw new InvalidOperationException("Type not registered: " + pType.FullName);

            ConstructorInfo oCtor = oClass.GetConstructors()
                .Where(c => c.GetParameters().All(p => m_Types.ContainsKey(p.ParameterType)))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (oCtor == null)
                throw new InvalidOperationException("No constructor of " + oClass.FullName + " can be resolved.");

            return oCtor.Invoke(oCtor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
        }
    }
}
