using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Ixdalin.Vms.Backend.Shared.SshServerConfig.DomainModel;
using Ixdalin.Vms.Backend.Shared.SshServerConfig.Utilities;
using Newtonsoft.Json;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider
{
    /// <summary>
    /// Writes the configuration data for the SSH server into an encrypted file.
    /// </summary>
    internal class EncryptedConfigurationDataFileWriter : IConfigurationDataWriter
    {
        /// <summary>
        /// The entropy file sits beside the data file with only the extension swapped, e.g.
        /// SshServerConfig.dat and SshServerConfig.entropy.
        /// </summary>
        private const string EntropyExtension = "entropy";
        private readonly DataProtectionScope dataProtectionScope;

        /// <summary>
        ///     Initializes a new instance of the <see cref="EncryptedConfigurationDataFileWriter" /> class.
        /// </summary>
        /// <param name="dataProtectionScope">Scope of data protection.</param>
        public EncryptedConfigurationDataFileWriter(DataProtectionScope dataProtectionScope)
        {
            this.dataProtectionScope = dataProtectionScope;
        }

        /// <summary>
        /// Writes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="path">The file path.</param>
        public void Write(ConfigurationData data, String path)
        {
            // Checked before serializing so a null never produces an encrypted "null" file.
            if (data == null)
            {
                throw new System.ArgumentNullException(nameof(data));
            }
            // Item1 is the protected payload and Item2 the entropy; both files are needed to
            // decrypt, so they are always written as a pair.
            var json = JsonConvert.SerializeObject(data);
            var encryptionResult = SpecialDataProtector.Protect(
                Encoding.UTF8.GetBytes(json), dataProtectionScope);
            File.WriteAllBytes(path, encryptionResult.Item1);
            File.WriteAllBytes(Path.ChangeExtension(path, EntropyExtension), encryptionResult.Item2);
        }

        /// <summary>
        /// Deletes the file on <paramref name="path" />.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Delete(String path)
        {
            // Both files are removed together so no orphaned entropy file remains.
            File.Delete(path);
            File.Delete(Path.ChangeExtension(path, EntropyExtension));
        }
    }
}
