using System.Collections.Generic;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    /// <summary>
    /// Defines methods for getting services to which main application can connect.
    /// </summary>
    internal interface IServiceProviderRegistry : IAcsServiceProvider
    {
        /// <summary>
        /// Only the registered services that implement IAcsService.
        /// </summary>
        IEnumerable<IAcsService> Services { get; }
    }
}
