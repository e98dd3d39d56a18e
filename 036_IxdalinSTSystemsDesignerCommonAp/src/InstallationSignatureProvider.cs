/*
 * Supplies the installation date by reading a configuration value, decrypting it with the
 * machine's computer signature as the password, and parsing it. The result is cached after the
 * first access, so configuration and cryptography are consulted at most once per instance.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Ixdalin.ST.SystemsDesigner.Foundation;
using IConfiguration = Ixdalin.ST.SystemsDesigner.Foundation.IConfiguration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class InstallationSignatureProvider : IInstallationSignatureProvider
    {
        private const string InstallationMarkerKey = "InstallationMarker";
        private readonly IConfiguration _config;
        private readonly ICryptographyProvider _cryptographyProvider;
        private readonly ISystemInformationProvider _systemInformationProvider;
        private DateTime? _installationDate;

        public InstallationSignatureProvider(IConfiguration config, ICryptographyProvider cryptographyProvider, ISystemInformationProvider systemInformationProvider)
        {
            this._config = config;
            this._cryptographyProvider = cryptographyProvider;
            this._systemInformationProvider = systemInformationProvider;
        }

        /// <summary>
        /// The assignment inside the null-coalescing expression stores the date on first access.
        /// Later reads return the cached value even if the configuration changes.
        /// </summary>
        public DateTime InstallationDate => this._installationDate ?? (this._installationDate = this.ReadInstallationDate()).Value;

        private DateTime ReadInstallationDate()
        {
            var defaultInstallDate = new DateTime(2017, 1, 1);

            var installDateEncrypted = this._config.GetValue<string>(InstallationMarkerKey);

            if (!string.IsNullOrEmpty(installDateEncrypted))
            {
                // The decrypted text is parsed straight into the variable holding the fallback
                // date, so a successful parse replaces it.
                DateTime.TryParse(this._cryptographyProvider.Decrypt(installDateEncrypted, this._systemInformationProvider.ComputerSignature), out defaultInstallDate);
            }

            return defaultInstallDate;
        }
    }
}
