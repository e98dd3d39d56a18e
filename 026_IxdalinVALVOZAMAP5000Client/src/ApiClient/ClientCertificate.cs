using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Ixdalin.VALVOZA.MAP5000.Client.ApiClient;

/// <summary>
/// The client certificate shown to the panels (mutual TLS). It is read from the PFX file named by the
/// environment variable MAP5000_CLIENT_CERTIFICATE (password: MAP5000_CLIENT_CERTIFICATE_PASSWORD);
/// without one, a self-signed certificate is made for this process.
/// </summary>
internal static class ClientCertificate
{
    public static X509Certificate Load()
    {
        var path = Environment.GetEnvironmentVariable("MAP5000_CLIENT_CERTIFICATE");
        if (!string.IsNullOrEmpty(path))
        {
            return X509CertificateLoader.LoadPkcs12FromFile(path, Environment.GetEnvironmentVariable("MAP5000_CLIENT_CERTIFICATE_PASSWORD"));
        }

        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=VALVOZA MAP5000 client", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.2") }, false));
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }
}
