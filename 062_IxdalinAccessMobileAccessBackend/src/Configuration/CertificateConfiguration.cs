using System.Security.Cryptography.X509Certificates;
using Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;

namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    /// <summary>
    /// Configuration for certificate.
    /// </summary>
    public class CertificateConfiguration
    {
        /// <summary>
        /// Gets or sets the StoreName.
        /// </summary>
        public string? StoreName { get; set; }

        /// <summary>
        /// Gets or sets the StoreLocation.
        /// </summary>
        public string? StoreLocation { get; set; }

        /// <summary>
        /// Gets or sets the Thumbprint.
        /// </summary>
        public string? Thumbprint { get; set; }

        /// <summary>
        /// Gets or sets FilePath.
        /// </summary>
        public string? FilePath { get; set; }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        public string? Password { get; set; }

        /// <summary>
        /// Gets or sets registry path.
        /// </summary>
        public string? RegistryPath { get; set; }

        /// <summary>
        /// Gets or sets the registry key.
        /// </summary>
        public string? RegistryKey { get; set; }
    }
}
