using System;
using System.Security.Cryptography.X509Certificates;
using Ixdalin.Ace.Hosting.Configuration;

namespace Ixdalin.Ace.Hosting.Common
{
    /// <summary>
    /// Loads the certificate of an HTTP endpoint, from a certificate store by thumbprint or from a file.
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// Loads the endpoint's certificate.
        /// </summary>
        /// <param name="endpoint">The endpoint configuration.</param>
        /// <param name="isForDecryption">The private key will be used to decrypt; a certificate from a file then keeps its key exportable.</param>
        /// <exception cref="InvalidOperationException">No certificate is configured or found.</exception>
        public static X509Certificate2 LoadCertificate(EndpointConfiguration endpoint, bool isForDecryption)
        {
            if (endpoint == null)
            {
                throw new ArgumentNullException(nameof(endpoint));
            }

            if (!string.IsNullOrEmpty(endpoint.StoreName) && !string.IsNullOrEmpty(endpoint.StoreLocation) &&
                !string.IsNullOrEmpty(endpoint.Thumbprint))
            {
                using var store = new X509Store(
                    Enum.Parse<StoreName>(endpoint.StoreName, true),
                    Enum.Parse<StoreLocation>(endpoint.StoreLocation, true));
                store.Open(OpenFlags.ReadOnly);

                var certificates = store.Certificates.Find(X509FindType.FindByThumbprint, endpoint.Thumbprint, false);
                if (certificates.Count == 0)
                {
                    throw new InvalidOperationException($"Certificate {endpoint.Thumbprint} not found in {endpoint.StoreLocation}\\{endpoint.StoreName}.");
                }

                return certificates[0];
            }

            if (!string.IsNullOrEmpty(endpoint.FilePath))
            {
                return X509CertificateLoader.LoadPkcs12FromFile(endpoint.FilePath, endpoint.Password,
                    isForDecryption ? X509KeyStorageFlags.Exportable : X509KeyStorageFlags.DefaultKeySet);
            }

            throw new InvalidOperationException("No certificate configured for the endpoint.");
        }
    }
}
