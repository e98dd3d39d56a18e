/*
 * Turns a remote IP address into a short workstation name by reverse DNS through IDnsResolver,
 * keeping only the part before the first dot. Null or empty input returns null. A lookup failure
 * is logged as a warning and returns the IP text itself, which the caching decorator keeps only
 * briefly. Registered as the inner resolver behind WorkstationNameResolverDecorator.
 */
using System;
using System.Net.Sockets;
using System.Net;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.Authorization.Client.Services
{
    internal sealed class WorkstationNameResolver : IWorkstationNameResolver
    {
        private readonly ILogger<WorkstationNameResolver> _logger;
        private readonly IDnsResolver _dnsResolver;

        public WorkstationNameResolver(
            ILogger<WorkstationNameResolver> logger,
            IDnsResolver dnsResolver)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _dnsResolver = dnsResolver ?? throw new ArgumentNullException(nameof(dnsResolver));
        }

        public string GetHostName(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                return null;
            }

            _logger.LogDebug("Middleware: Try get host by '{IpAddress}'", ipAddress);

            try
            {
                var entry = _dnsResolver.GetHostEntry(ipAddress);

                var result = ExtractHostNamePortion(entry);
                _logger.LogInformation("Middleware: Resolved host '{HostName}' for '{IpAddress}'.", result, ipAddress);
                return result;

            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Middleware: Failed to get host by '{IpAddress}'", ipAddress);
                // Falling back to the address keeps a usable value; because it equals the input,
                // the decorator caches it for only one minute.
                return ipAddress;
            }
        }

        /// <summary>
        /// Extracts the host name portion of a fully qualified host name.
        /// </summary>
        /// <param name="entry">An object that contains host information for an address.</param>
        private static string ExtractHostNamePortion(IPHostEntry entry)
        {
            var fullyQualifiedHostName = entry.HostName;
            var indexOfSeparator = fullyQualifiedHostName.IndexOf('.');

            // no separator or no name but an address => nothing to extract
            if (indexOfSeparator == -1 || IPAddress.TryParse(fullyQualifiedHostName, out _))
            {
                return fullyQualifiedHostName;
            }

            // separator found => extract host name
            return fullyQualifiedHostName[..indexOfSeparator];
        }
    }
}
