/*
 * Holds the type-to-service map given to Boot and returns services cast to the requested type;
 * Instance stays null until Boot runs.
 */
using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services
{
    public class ServiceLocator
    {
        public static ServiceLocator Instance { get; private set; }

        readonly Dictionary<Type, IProvider> m_services;

        ServiceLocator(Dictionary<Type, IProvider> services)
        {
            m_services = services;
        }

        public static void Boot(Dictionary<Type, IProvider> services)
        {
            // The dictionary is kept, not copied, so any later changes the caller makes to it show
            // up in lookups.
            Instance = new ServiceLocator(services);
        }

        public T GetService<T>()
        {
            IProvider service;
            if (!m_services.TryGetValue(typeof(T), out service))
                throw new KeyNotFoundException("No service is registered as " + typeof(T).Name);
            return (T)service;
        }
    }
}
