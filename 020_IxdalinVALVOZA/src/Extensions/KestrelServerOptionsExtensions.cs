using System.Net;
using Ixdalin.Ace.Hosting.Common;
using Ixdalin.Ace.Hosting.Configuration;
using Microsoft.AspNetCore.Server.Kestrel.Core;

namespace Ixdalin.VALVOZA.Extensions;

/// <summary>
/// Kestrel listeners from the section HttpServer:Endpoints: one per entry, with Host (an IP address,
/// "localhost" or none for every interface), Port and Scheme; an https entry takes its certificate
/// from a store (StoreName, StoreLocation, Thumbprint) or a PFX file (FilePath, Password).
/// </summary>
internal static class KestrelServerOptionsExtensions
{
    public static void ConfigureEndpoints(this KestrelServerOptions options, IHostEnvironment environment)
    {
        ArgumentNullException.ThrowIfNull(options);
        ArgumentNullException.ThrowIfNull(environment);

        var configuration = options.ApplicationServices.GetRequiredService<IConfiguration>();
        foreach (var section in configuration.GetSection("HttpServer:Endpoints").GetChildren())
        {
            var endpoint = section.Get<HostEndpointConfiguration>() ?? new HostEndpointConfiguration();
            var isHttps = string.Equals(endpoint.Scheme, "https", StringComparison.OrdinalIgnoreCase);
            var port = endpoint.Port ?? (isHttps ? 443 : 80);

            var addresses = endpoint.Host switch
            {
                "localhost" => [IPAddress.Loopback],
                { } host when IPAddress.TryParse(host, out var address) => [address],
                _ => new[] { IPAddress.Any },
            };

            foreach (var address in addresses)
            {
                options.Listen(address, port, listenOptions =>
                {
                    if (isHttps)
                    {
                        // Outside Development only a configured certificate serves https; in
                        // Development an endpoint without one uses the development certificate.
                        if (environment.IsDevelopment() && string.IsNullOrEmpty(endpoint.FilePath) && string.IsNullOrEmpty(endpoint.Thumbprint))
                        {
                            listenOptions.UseHttps();
                        }
                        else
                        {
                            listenOptions.UseHttps(CertificateHelper.LoadCertificate(endpoint, false));
                        }
                    }
                });
            }
        }
    }

    private sealed class HostEndpointConfiguration : EndpointConfiguration
    {
        public string? Host { get; set; }

        public int? Port { get; set; }
    }
}
