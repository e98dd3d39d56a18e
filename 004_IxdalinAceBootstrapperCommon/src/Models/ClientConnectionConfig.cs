/*
 * Holds a server address and optional port, fixed at construction; DisplayName renders them as an
 * https URL, adding ":port" only when a port is set.
 */
namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class ClientConnectionConfig
    {
        public string Address { get; }

        public string Port { get; }

        public string DisplayName { get => $"https://{Address}{(!string.IsNullOrEmpty(Port) ? ":" + Port : "")}"; }

        public ClientConnectionConfig(string address, string port)
        {
            Address = address;
            Port = port;
        }
    }
}
