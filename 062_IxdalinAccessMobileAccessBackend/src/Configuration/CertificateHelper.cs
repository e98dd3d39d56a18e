/*
 * Loads X509 certificates from configuration and chooses the source by which settings are present.
 * The sources are a named store searched by thumbprint, a certificate file, or a thumbprint held
 * in a 64-bit LocalMachine registry value and looked up in the LocalMachine Root store.
 * LoadCertificate does the loading. LoadCertificates and LoadRootCertificate bind configuration
 * sections and pass them to it. Outside Development, store lookups return only certificates that
 * pass validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;

namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    /// <summary>
    /// Certificate helper class.
    /// </summary>
    public class CertificateHelper : ICertificateHelper
    {
        /// <summary>
        /// Matches any character that is not a hex digit.
        /// </summary>
        private const string NonHexRegex = "[^\\da-fA-F]";

        /// <summary>
        /// Load Certificate From Thumbprint.
        /// </summary>
        /// <param name="config">Certificate configuration.</param>
        /// <param name="environment">Web host environment.</param>
        /// <returns>X5092 certificate.</returns>
        /// <exception cref="ArgumentNullException">Tround when config or environment is null.</exception>
        /// <exception cref="InvalidOperationException">Configuration is not found.</exception>
        /// <exception cref="FileNotFoundException">Certificate not found.</exception>
        public X509Certificate2 LoadCertificate(CertificateConfiguration config, IWebHostEnvironment environment)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            if (environment == null)
            {
                throw new ArgumentNullException(nameof(environment));
            }

            X509Certificate2 certificate;

            // Precedence: store settings win when all three are non-empty. Otherwise a non-null
            // FilePath is used, then the registry pair, and anything else throws.
            if (!string.IsNullOrEmpty(config.StoreName) && !string.IsNullOrEmpty(config.StoreLocation) &&
                !string.IsNullOrEmpty(config.Thumbprint))
            {
                // Example: "ab cd:ef" becomes "ABCDEF" before the store search.
                var thumbprint = Regex.Replace(config.Thumbprint, NonHexRegex, string.Empty)
                    .ToUpper(System.Globalization.CultureInfo.CurrentCulture);

                using (var store = new X509Store(
                           ParseEnum<StoreName>(config.StoreName),
                           ParseEnum<StoreLocation>(config.StoreLocation)))
                {
                    store.Open(OpenFlags.ReadOnly);

                    // The third argument is validOnly. It is true outside Development, so an
                    // invalid or untrusted certificate is found only in Development.
                    var certColl = store.Certificates.Find(
                        X509FindType.FindByThumbprint,
                        thumbprint,
                        !environment.IsDevelopment());

                    if (certColl.Count == 0)
                    {
                        throw new InvalidOperationException($"Certificate not found for {config.StoreName}.");
                    }

                    // When several certificates match, the first in the collection is used.
                    certificate = certColl[0];
                }
            }
            else if (config.FilePath != null)
            {
                // Certificate directly from file
                if (!File.Exists(config.FilePath))
                {
                    throw new FileNotFoundException($"Certificate not found", config.FilePath);
                }

                // The file branch returns directly. Exportable allows the private key to be
                // exported later, and the configured Password is passed through unchanged.
                return new X509Certificate2(
                     config.FilePath,
                     config.Password,
                     X509KeyStorageFlags.Exportable);
            }
            else if (config.RegistryKey != null && config.RegistryPath != null)
            {
                // Root location from registry
                var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

                // Opens HKLM through the 64-bit registry view and reads the named value as the
                // thumbprint. Unlike the store branch, this thumbprint is not stripped of non-hex
                // characters.
                var rootCAThumbprint = localMachine.OpenSubKey(config.RegistryPath)!.GetValue(config.RegistryKey, string.Empty);

                // This branch ignores StoreName and StoreLocation and always searches the
                // LocalMachine Root store.
                using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
                {
                    store.Open(OpenFlags.ReadOnly);

                    var certColl = store.Certificates.Find(
                        X509FindType.FindByThumbprint,
                        rootCAThumbprint!,
                        !environment.IsDevelopment());

                    if (certColl.Count == 0)
                    {
                        throw new InvalidOperationException($"Root Certificate not found for {StoreName.Root} {config.RegistryPath}.");
                    }

                    certificate = certColl[0];
                }
            }
            else
            {
                throw new InvalidOperationException("No valid certificate configuration found");
            }

            return certificate;
        }

        /// <summary>
        /// Load Intermediate Certificates.
        /// </summary>
        /// <param name="configuration">Configuration details.</param>
        /// <param name="environment">Web host environment information.</param>
        /// <returns>List of certificates.</returns>
        /// <exception cref="FileNotFoundException">Certificate not found.</exception>
        /// <exception cref="ArgumentNullException">Throws when environment is null.</exception>
        /// <exception cref="InvalidOperationException">Certificate configuration is missing.</exception>
        public List<X509Certificate2> LoadCertificates(IConfiguration configuration, IWebHostEnvironment environment)
        {
            var certificates = new List<X509Certificate2>();

            // A null configuration yields null rather than an empty list.
            if (configuration == null)
            {
                return null!;
            }

            // Get returns null when the IntermediateCertificate section is absent, and execution
            // then falls through to the per-endpoint certificates.
            var interCa = configuration.GetSection("IntermediateCertificate").Get<CertificateConfiguration>();

            // A configured intermediate certificate replaces the endpoint list entirely, so the
            // result has exactly one entry.
            if (interCa != null)
            {
                // interCa Configured separately, use that
                return new List<X509Certificate2>(1) {
                    LoadCertificate(interCa, environment)
                };
            }

            // Each child of HttpServer:Endpoints is bound into an EndpointConfiguration, which
            // inherits the certificate settings.
            var endpoints = configuration.GetSection("HttpServer:Endpoints").GetChildren().ToDictionary(
                section => section.Key,
                section =>
                {
                    var config = new EndpointConfiguration();
                    section.Bind(config);
                    return config;
                });

            foreach (var endpoint in endpoints)
            {
                var config = endpoint.Value;
                // Every endpoint, plain HTTP included, must carry certificate settings. If one
                // does not, LoadCertificate throws and no list is returned.
                var cert = LoadCertificate(config, environment);
                certificates.Add(cert);
            }

            return certificates;
        }

        /// <summary>
        /// Parse enum.
        /// </summary>
        /// <typeparam name="T">Generic argument.</typeparam>
        /// <param name="value">Strinv value.</param>
        /// <returns>parsed value.</returns>
        private static T ParseEnum<T>(string value)
        {
            // The parse is case-insensitive, so "my" becomes StoreName.My and "localmachine"
            // becomes StoreLocation.LocalMachine. Unknown names throw ArgumentException.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Load Root CA Certificate.
        /// </summary>
        /// <param name="configuration">Configuration object.</param>
        /// <param name="environment">Web host environment.</param>
        /// <returns>X509 certificate.</returns>
        public X509Certificate2 LoadRootCertificate(IConfiguration configuration, IWebHostEnvironment environment)
        {
            if (configuration == null)
            {
                return null!;
            }

            var rootCAConfig = new CertificateConfiguration();
            // If the RootLocationCA section is missing, every property stays null, and
            // LoadCertificate throws "No valid certificate configuration found".
            configuration.GetSection("RootLocationCA").Bind(rootCAConfig);

            return this.LoadCertificate(rootCAConfig, environment);
        }
    }
}
