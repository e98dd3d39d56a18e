using System.Net;
using System.Security.Cryptography.X509Certificates;
using Ixdalin.Ace.PeripheralDeviceAddon.Configuration.Models.AppConfig;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.AspNetCore.Server.Kestrel.Https;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Configuration.Configuration;

public static class KestrelServerOptionsExtensions
{
    /// <summary>
    /// Listens on every endpoint of HttpServer:Endpoints. A missing port defaults from the scheme (https 443, else
    /// 80); "localhost" binds both loopback addresses, an IP address binds that address, any other host all
    /// addresses.
    /// </summary>
    public static void ConfigureEndpoints(this KestrelServerOptions options)
    {
        ArgumentNullException.ThrowIfNull(options);

        var configuration = options.ApplicationServices.GetRequiredService<IConfiguration>();

        foreach (var section in configuration.GetSection("HttpServer:Endpoints").GetChildren())
        {
            var config = section.Get<EndpointConfig>();
            var port = config.Port ?? (config.Scheme == "https" ? 443 : 80);

            var addresses = config.Host == "localhost"
                ? new[] { IPAddress.IPv6Loopback, IPAddress.Loopback }
                : new[] { IPAddress.TryParse(config.Host, out var address) ? address : IPAddress.IPv6Any };

            foreach (var ipAddress in addresses)
            {
                options.Listen(ipAddress, port, listenOptions =>
                {
                    if (config.Scheme == "https")
                    {
                        listenOptions.UseHttps(LoadCertificate(config));
                    }
                });
            }
        }
    }

    private static X509Certificate2 LoadCertificate(EndpointConfig config)
    {
        if (!string.IsNullOrEmpty(config.Thumbprint))
        {
            using var store = new X509Store(Enum.Parse<StoreName>(config.StoreName ?? nameof(StoreName.My), true),
                Enum.Parse<StoreLocation>(config.StoreLocation ?? nameof(StoreLocation.LocalMachine), true));
            store.Open(OpenFlags.ReadOnly);
            var certificates = store.Certificates.Find(X509FindType.FindByThumbprint, config.Thumbprint, false);

            return certificates.Count > 0
                ? certificates[0]
                : throw new InvalidOperationException($"Certificate {config.Thumbprint} not found in {config.StoreName}.");
        }

        if (!string.IsNullOrEmpty(config.FilePath))
        {
            return X509CertificateLoader.LoadPkcs12FromFile(config.FilePath, config.Password);
        }

        throw new InvalidOperationException("An https endpoint needs a Thumbprint or a FilePath.");
    }
}
