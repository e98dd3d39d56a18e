using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.Hosting.Configuration
{
    /// <summary>
    /// Section HttpServer: the endpoints the service listens on.
    /// </summary>
    public class HttpServerConfiguration
    {
        public Dictionary<string, EndpointConfiguration> Endpoints { get; set; } = new Dictionary<string, EndpointConfiguration>();

        /// <summary>
        /// Gets the first endpoint with the https scheme, or null when there is none.
        /// </summary>
        public EndpointConfiguration GetHttpsEndpoint()
        {
            return Endpoints?.Values.FirstOrDefault(endpoint =>
                string.Equals(endpoint?.Scheme, "https", StringComparison.OrdinalIgnoreCase));
        }
    }
}
