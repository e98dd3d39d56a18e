/*
 * Certificate operations: a self-signed certificate with keys for a common name, CSR signing under
 * a CA with extension bytes, and certificate-to-string conversion.
 */
using System.Security.Cryptography.X509Certificates;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface ICryptoService
    {
        CertificateWithKeys GenerateCertificateSelfSigned(string cn);

        X509Certificate2 SignCSR(string csr, string subject, X509Certificate2 certificateCA, byte[] extension);

        string ConvertToString(X509Certificate2 certificate);
    }
}
