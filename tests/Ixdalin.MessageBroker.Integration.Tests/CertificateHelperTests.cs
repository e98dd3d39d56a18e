using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Ixdalin.MessageBroker.Integration.Helper;
using Ixdalin.MessageBroker.Integration.Options;
using Xunit;

namespace Ixdalin.MessageBroker.Integration.Tests;

public sealed class CertificateHelperTests
{
    private static X509Certificate2 CreateClientCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=acehost-broker-client", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
    }

    [Fact]
    public void Client_certificate_is_loaded_from_file_with_its_key()
    {
        using var certificate = CreateClientCertificate();
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pfx");
        File.WriteAllBytes(path, certificate.Export(X509ContentType.Pfx, "secret"));
        try
        {
            using var loaded = new CertificateHelper().LoadCertificate(
                new CertificateConfiguration { FilePath = path, Password = "secret" }, false);

            Assert.Equal(certificate.Thumbprint, loaded.Thumbprint);
            Assert.True(loaded.HasPrivateKey);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Self_signed_certificate_from_the_store_is_accepted_in_development_only()
    {
        using var certificate = CreateClientCertificate();
        using var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
        store.Open(OpenFlags.ReadWrite);
        store.Add(certificate);
        try
        {
            var config = new CertificateConfiguration { StoreName = "My", StoreLocation = "CurrentUser", Thumbprint = certificate.Thumbprint };
            var helper = new CertificateHelper();

            Assert.Equal(certificate.Thumbprint, helper.LoadCertificate(config, true)?.Thumbprint);
            Assert.Null(helper.LoadCertificate(config, false));
        }
        finally
        {
            store.Remove(certificate);
        }
    }
}
