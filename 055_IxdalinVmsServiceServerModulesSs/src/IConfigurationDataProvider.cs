using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider
{
    /// <summary>
    /// Provides the configuration data for the SSH server.
    /// </summary>
    internal interface IConfigurationDataProvider
    {
        /// <summary>
        /// Reads the configuration data.
        /// </summary>
        /// <returns>An instance of <see cref="ConfigurationData"/> containing the configuration data.</returns>
        ConfigurationData Read();
    }
}
