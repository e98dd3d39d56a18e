using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    /// <summary>
    ///     Represents service factory for creating Acs services.
    /// </summary>
    internal class AcsServiceFactory : IAcsServiceFactory
    {
        /// <summary>
        ///     Creates a registry which comprises app available (AC) services.
        /// </summary>
        public ISubsystemServiceRegistry<IAcsService> CreateServices()
        {
            // Each call builds new service instances, so every proxy has its own services.
            var registry = new ServiceProviderRegistry<IAcsService>();

            // Services are registered under their interface types, which is how callers look them
            // up.
            registry.AddService(typeof(IAcsEntityService), new AcsEntityService());
            registry.AddService(typeof(IAcsCommandService), new AcsCommandService());
            registry.AddService(typeof(IAcsCredentialHolderService), new AcsCredentialHolderService());
            registry.AddService(typeof(IAcsEventAndStatesService), new AcsEventAndStatesService());

            return registry;
        }
    }
}
