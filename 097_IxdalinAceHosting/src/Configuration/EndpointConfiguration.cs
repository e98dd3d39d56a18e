namespace Ixdalin.Ace.Hosting.Configuration
{
    /// <summary>
    /// One endpoint of section HttpServer:Endpoints, with the certificate of an HTTPS endpoint.
    /// </summary>
    public class EndpointConfiguration
    {
        public string Scheme { get; set; }

        public string StoreName { get; set; }

        public string StoreLocation { get; set; }

        public string Thumbprint { get; set; }

        public string FilePath { get; set; }

        public string Password { get; set; }
    }
}
