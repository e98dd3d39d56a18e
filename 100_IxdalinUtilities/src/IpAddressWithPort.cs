using System.Net;

namespace Ixdalin.Net
{
    /// <summary>
    /// IP address and port number, parsed from text such as "10.0.0.1", "10.0.0.1:8080" or an IPv6
    /// literal ("fe80::1"); a host name is no IP address and fails to parse.
    /// </summary>
    public class IpAddressWithPort
    {
        public IpAddressWithPort(IPAddress address, int port)
        {
            Address = address;
            Port = port;
        }

        public IPAddress Address { get; }

        public int Port { get; }

        /// <summary>
        /// Converts text holding an IP address and optional port; <paramref name="defaultPort"/> is
        /// used when the text gives none. Fails for host names and ports outside 0..65535.
        /// </summary>
        public static bool TryParse(string s, int defaultPort, out IpAddressWithPort address)
        {
            address = null;
            IPAddress ipAddress;
            int port = defaultPort;
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            // An IPv6 literal holds colons itself, so the whole text is tried as an address first.
            if (!IPAddress.TryParse(s, out ipAddress))
            {
                if (!FullNetworkAddress.TryParse(s, defaultPort, out var networkAddress) ||
                    !IPAddress.TryParse(networkAddress.Host, out ipAddress))
                {
                    return false;
                }
                port = networkAddress.Port;
            }
            if (port < IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
            {
                return false;
            }
            address = new IpAddressWithPort(ipAddress, port);
            return true;
        }

        public static explicit operator IPEndPoint(IpAddressWithPort address)
        {
            return address == null ? null : new IPEndPoint(address.Address, address.Port);
        }

        public override string ToString()
        {
            return ((IPEndPoint)this).ToString();
        }
    }
}
