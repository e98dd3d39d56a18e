using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Access.MobileAccessBackend.Configuration
{
    /// <summary>
    /// Class is for endpoint configuration.
    /// </summary>
    public class EndpointConfiguration : Configuration.CertificateConfiguration
    {
        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public int? Port { get; set; }

        /// <summary>
        /// Gets or sets the scheme.
        /// </summary>
        public string Scheme { get; set; }
    }

    /// <summary>
    /// class is extension function for Kestrel's Server options.
    /// </summary>
    public static class KestrelServerOptionsExtensions
    {
        /// <summary>
        /// This function will configure on how the server will be configured. what end points are utilized,
        /// used for connection, and what certificates should be used.
        /// </summary>
        /// <param name="options">options is the place where kestrel options should be declared within kestrel server.</param>
        /// <exception cref="ArgumentNullException">when option is null.</exception>
        public static void ConfigureEndpoints(this KestrelServerOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            // reading configuration from appSetting with the tag HttpServer:End points
            var configuration = options.ApplicationServices.GetRequiredService<IConfiguration>();
            var environment = options.ApplicationServices.GetRequiredService<IWebHostEnvironment>();

            var certificateHelper = options.ApplicationServices.GetRequiredService<ICertificateHelper>();

            var endpoints = configuration.GetSection("HttpServer:Endpoints").GetChildren().ToDictionary(
                    section => section.Key,
                    section =>
                    {
                        var config = new EndpointConfiguration();
                        section.Bind(config);
                        return config;
                    });

            // reading the port, host, certificates makes default 443 if id using https
            foreach (var endpoint in endpoints)
            {
                var config = endpoint.Value;
                // A missing port defaults from the scheme: "https" gives 443, anything else gives
                // 80. The comparison is case-sensitive, so "HTTPS" gets 80 and no TLS.
                var port = config.Port != null ? config.Port.GetValueOrDefault() : (config.Scheme == "https" ? 443 : 80);
                List<IPAddress> ipAddress = new List<IPAddress>();

                // Only the exact text "localhost" binds both loopback addresses, IPv6 and IPv4,
                // each as a separate listener on the same port.
                if (config.Host == "localhost")
                {
                    ipAddress.Add(IPAddress.IPv6Loopback);
                    ipAddress.Add(IPAddress.Loopback);
                }
                else if (IPAddress.TryParse(config.Host, out IPAddress? address))
                {
                    ipAddress.Add(address);
                }
                else
                {
                    // A host name that is not an IP address binds to all IPv6 interfaces rather
                    // than to the named host.
                    ipAddress.Add(IPAddress.IPv6Any);
                }

                foreach (var ip in ipAddress)
                {
                    options.Listen(ip, port, listenOptions =>
                    {
                        if (config.Scheme == "https")
                        {
                            // server certificate
                            var cert = certificateHelper.LoadCertificate(config, environment);

                            listenOptions.UseHttps(cert);
                        }
                    });
                }
            }
        }
    }
}
