using Ixdalin.Access.MobileAccessBackend.Configuration.Configuration;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces
{
    /// <summary>
    /// Interface for certificate helper.
    /// </summary>
    public interface ICertificateHelper
    {
        /// <summary>
        /// Load certificate from thumbprint.
        /// </summary>
        /// <param name="config">certificate configuration object.</param>
        /// <param name="environment">web host environment wherein the application is hosted.</param>
        /// <returns>the X509 certificate.</returns>
        X509Certificate2 LoadCertificate(CertificateConfiguration config, IWebHostEnvironment environment);

        /// <summary>
        /// Load Intermediate Certificates.
        /// </summary>
        /// <param name="configuration">configuration object.</param>
        /// <param name="environment">web host environment wherein the application is hosted.</param>
        /// <returns>list of certificates.</returns>
        List<X509Certificate2> LoadCertificates(IConfiguration configuration, IWebHostEnvironment environment);

        /// <summary>
        /// Load Root ca certificate.
        /// </summary>
        /// <param name="configuration">configuration object.</param>
        /// <param name="environment">web host environment wherein the application is hosted.</param>
        /// <returns>the x509 certificate.</returns>
        X509Certificate2 LoadRootCertificate(IConfiguration configuration, IWebHostEnvironment environment);
    }
}
