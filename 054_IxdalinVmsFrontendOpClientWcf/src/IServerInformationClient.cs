using System;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Shared.WebServices.Contracts.ServerInformation;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Service that provides information about the server.
    /// </summary>
    public interface IServerInformationClient : IServerInformationService, IVersion, ISingleSiteClient, IProxyWithCache
    {
        /// <summary>
        /// Gets a value indicating whether the cached server information data are consistent or not.
        /// Data are inconsistent if the cache has not been initialized yet or the last communication attempt with the
        /// server failed.
        /// </summary>
        /// <returns> True if data are consistent, false otherwise. </returns>
        bool HasConsistentData();

        /// <summary>
        /// Gets the software version of fixed or dynamic part from the server.
        /// </summary>
        /// <returns>True when the data was cached, otherwise false</returns>
        bool TryGetSoftwareVersion(out Version softwareVersion);
    }
}
