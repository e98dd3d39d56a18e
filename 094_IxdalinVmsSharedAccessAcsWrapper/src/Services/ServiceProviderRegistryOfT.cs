using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    /// <summary>
    /// The registry a proxy fills with its services (see <see cref="AcsServiceFactory"/>); the
    /// lookup by interface type is the one of <see cref="ServiceProviderRegistry"/>.
    /// </summary>
    internal class ServiceProviderRegistry<TService> : ServiceProviderRegistry, ISubsystemServiceRegistry<TService>
    {
        private readonly Dictionary<Type, object> serviceList;

        public ServiceProviderRegistry()
            : this(new Dictionary<Type, object>())
        {
        }

        private ServiceProviderRegistry(Dictionary<Type, object> serviceList)
            : base(serviceList)
        {
            this.serviceList = serviceList;
        }

        IEnumerable<TService> ISubsystemServiceRegistry<TService>.Services => serviceList.Values.OfType<TService>().ToList();

        public void AddService(Type serviceType, object service)
        {
            serviceList[serviceType] = service;
        }
    }
}
