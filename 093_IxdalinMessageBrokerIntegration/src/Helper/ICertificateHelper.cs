using System.Security.Cryptography.X509Certificates;

using Ixdalin.MessageBroker.Integration.Options;

namespace Ixdalin.MessageBroker.Integration.Helper
{
    /// <summary>
    /// The certificate helper interface.
    /// </summary>
    /// <remarks>
    /// This interface was created to support unit testing.
    /// </remarks>
    internal interface ICertificateHelper
    {
        /// <summary>
        /// Loads a certificate.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="isDevelopment">The value specifying whether the application is running in the development environment.</param>
        /// <returns>Returns the certificate.</returns>
        X509Certificate2 LoadCertificate(CertificateConfiguration config, bool isDevelopment);
    }
}
