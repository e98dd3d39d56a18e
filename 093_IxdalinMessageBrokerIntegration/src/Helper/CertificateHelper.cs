using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using Ixdalin.MessageBroker.Integration.Options;

namespace Ixdalin.MessageBroker.Integration.Helper
{
    /// <summary>
    /// Loads the client certificate of the message broker from a file or from a certificate store.
    /// </summary>
    internal sealed class CertificateHelper : ICertificateHelper
    {
        /// <summary>
        /// Loads a certificate: from <see cref="CertificateConfiguration.FilePath"/> when it is set, else from the store by thumbprint.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="isDevelopment">In development, certificates that do not validate (self-signed) are accepted from the store.</param>
        /// <returns>Returns the certificate, or null when the store holds none with that thumbprint.</returns>
        public X509Certificate2 LoadCertificate(CertificateConfiguration config, bool isDevelopment)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            if (!string.IsNullOrEmpty(config.FilePath))
            {
                return X509CertificateLoader.LoadPkcs12FromFile(config.FilePath, config.Password);
            }

            if (string.IsNullOrEmpty(config.Thumbprint))
            {
                throw new InvalidOperationException("Certificate configuration names neither a file nor a thumbprint");
            }

            var storeName = string.IsNullOrEmpty(config.StoreName)
                ? StoreName.My
                : Enum.Parse<StoreName>(config.StoreName, true);
            var storeLocation = string.IsNullOrEmpty(config.StoreLocation)
                ? StoreLocation.CurrentUser
                : Enum.Parse<StoreLocation>(config.StoreLocation, true);

            using var store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);

            return store.Certificates
                .Find(X509FindType.FindByThumbprint, config.Thumbprint, !isDevelopment)
                .OfType<X509Certificate2>()
                .FirstOrDefault();
        }
    }
}
