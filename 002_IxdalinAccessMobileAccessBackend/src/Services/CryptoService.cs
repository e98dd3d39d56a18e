using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services
{
    /// <summary>
    /// Certificate work of the backend: a self-signed CA certificate, the signing of the phones'
    /// certificate requests with the CA, and PEM text of certificates.
    /// </summary>
    public class CryptoService : ICryptoService
    {
        /// <summary>
        /// OID of the extension that carries the company ID (the bytes of Setting.CompanyID) in a
        /// signed device certificate.
        /// </summary>
        public const string CompanyIdExtensionOid = "2.25.245183614960385305616337823376356475091";

        private const int KeySize = 2048;

        public CertificateWithKeys GenerateCertificateSelfSigned(string cn)
        {
            using var rsa = RSA.Create(KeySize);
            var request = new CertificateRequest($"CN={cn}", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign | X509KeyUsageFlags.DigitalSignature, true));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));

            var now = DateTimeOffset.UtcNow;
            using var certificate = request.CreateSelfSigned(now.AddMinutes(-5), now.AddYears(10));

            return new CertificateWithKeys
            {
                Certificate = certificate.ExportCertificatePem(),
                PrivateKey = rsa.ExportPkcs8PrivateKeyPem(),
                PublicKey = rsa.ExportSubjectPublicKeyInfoPem(),
            };
        }

        /// <summary>
        /// Signs a PKCS#10 request (PEM, or Base64 DER without the PEM lines) with the CA. The
        /// certificate gets the subject "CN={subject}", the public key of the request, a client
        /// authentication usage and the company ID extension; it is valid until the CA expires.
        /// </summary>
        public X509Certificate2 SignCSR(string csr, string subject, X509Certificate2 certificateCA, byte[] extension)
        {
            var signingRequest = csr.Contains("-----BEGIN", StringComparison.Ordinal)
                ? CertificateRequest.LoadSigningRequestPem(csr, HashAlgorithmName.SHA256, CertificateRequestLoadOptions.Default)
                : CertificateRequest.LoadSigningRequest(Convert.FromBase64String(csr), HashAlgorithmName.SHA256, CertificateRequestLoadOptions.Default);

            var request = new CertificateRequest(new X500DistinguishedName($"CN={subject}"), signingRequest.PublicKey, HashAlgorithmName.SHA256);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyAgreement, true));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.2") }, false));
            request.CertificateExtensions.Add(new X509Extension(CompanyIdExtensionOid, extension, false));

            var serialNumber = RandomNumberGenerator.GetBytes(16);
            serialNumber[0] &= 0x7F;

            var notBefore = DateTimeOffset.UtcNow.AddMinutes(-5);
            if (notBefore < certificateCA.NotBefore)
            {
                notBefore = certificateCA.NotBefore;
            }

            // The phone's key may be RSA or EC, so the signature follows the CA's own key.
            using var caRsaKey = certificateCA.GetRSAPrivateKey();
            using var caEcKey = caRsaKey == null ? certificateCA.GetECDsaPrivateKey() : null;
            var signatureGenerator = caRsaKey != null
                ? X509SignatureGenerator.CreateForRSA(caRsaKey, RSASignaturePadding.Pkcs1)
                : X509SignatureGenerator.CreateForECDsa(caEcKey);

            return request.Create(certificateCA.SubjectName, signatureGenerator, notBefore, certificateCA.NotAfter, serialNumber);
        }

        public string ConvertToString(X509Certificate2 certificate)
        {
            return certificate.ExportCertificatePem();
        }
    }
}
