using System.Globalization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Ixdalin.Ace.Hosting.Common;
using Ixdalin.Ace.Hosting.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Ixdalin.Ace.Hosting.Tests;

public sealed class HostingConfigurationTests
{
    [Fact]
    public void Certificate_of_the_https_endpoint_is_loaded_from_its_file_for_decryption()
    {
        using var rsa = RSA.Create(2048);
        using var certificate = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pfx");
        File.WriteAllBytes(path, certificate.Export(X509ContentType.Pfx, "pw"));
        try
        {
            var server = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["HttpServer:Endpoints:Http:Scheme"] = "http",
                ["HttpServer:Endpoints:Https:Scheme"] = "https",
                ["HttpServer:Endpoints:Https:FilePath"] = path,
                ["HttpServer:Endpoints:Https:Password"] = "pw",
            }).Build().GetSection("HttpServer").Get<HttpServerConfiguration>()!;

            var endpoint = server.GetHttpsEndpoint();
            using var loaded = CertificateHelper.LoadCertificate(endpoint, isForDecryption: true);

            Assert.Equal("pw", endpoint.Password);
            Assert.Equal(certificate.Thumbprint, loaded.Thumbprint);
            // The secret providers decrypt with this key.
            using var key = loaded.GetRSAPrivateKey()!;
            var secret = key.Decrypt(rsa.Encrypt("s3cret"u8.ToArray(), RSAEncryptionPadding.OaepSHA1), RSAEncryptionPadding.OaepSHA1);
            Assert.Equal("s3cret"u8.ToArray(), secret);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Endpoint_without_certificate_settings_is_refused()
    {
        Assert.Throws<InvalidOperationException>(() => CertificateHelper.LoadCertificate(new EndpointConfiguration { Scheme = "https" }, true));
    }

    [Fact]
    public void Ace_culture_falls_back_to_the_current_culture_when_the_registry_cannot_be_read()
    {
        // The registry exists on Windows only; elsewhere the provider takes its fallback path.
        if (OperatingSystem.IsWindows())
        {
            return;
        }

        Assert.Equal(CultureInfo.CurrentCulture, new AceCultureProvider(NullLogger<AceCultureProvider>.Instance).GetCulture());
    }
}
