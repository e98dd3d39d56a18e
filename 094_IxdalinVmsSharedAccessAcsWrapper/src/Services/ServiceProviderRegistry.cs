/*
 * Looks up services by their exact registered type and lists those implementing IAcsService, both
 * from one shared dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    internal class ServiceProviderRegistry : IServiceProviderRegistry
    {
        private readonly Dictionary<System.Type, object> services;

        /// <summary>
        /// Builds a new list on each access, so callers get a snapshot.
        /// </summary>
        public IEnumerable<IAcsService> Services => services.Values.OfType<IAcsService>().ToList();

        public ServiceProviderRegistry(Dictionary<System.Type, object> serviceList)
        {
            services = serviceList;
        }

        /// <summary>
        /// Get a registered service.
        /// </summary>
        public bool TryGetService<T>(out T service)
        {
            service = default(T);

            if (!services.ContainsKey(typeof (T)))
            {
                return false;
            }
            // Throws InvalidCastException if the object stored under typeof(T) is not a T.
            service = (T) services[typeof (T)];
            return true;
        }
    }
}
