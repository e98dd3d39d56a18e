using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider
{
    /// <summary>
    /// Writes the configuration data for the SSH server.
    /// </summary>
    internal interface IConfigurationDataWriter
    {
        /// <summary>
        /// Writes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="path">The path of the file to write.</param>
        void Write(ConfigurationData data, string path);

        /// <summary>
        /// Deletes the file on <paramref name="path" />.
        /// </summary>
        /// <param name="path">The path.</param>
        void Delete(string path);
    }
}
