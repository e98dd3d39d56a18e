namespace Ixdalin.Ace.VisitorManagement.Configuration.Models.AppConfig
{
    /// <summary>
    /// Public address of this service (section "EndpointConfig"); the sign-in redirect URIs handed
    /// to the browser are built from it.
    /// </summary>
    public class EndpointConfig
    {
        public string Scheme { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }
    }
}
