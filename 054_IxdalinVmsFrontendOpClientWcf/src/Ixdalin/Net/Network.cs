// Local network information of this computer.
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Ixdalin.Net
{
    public static class Network
    {
        public static string HostName => Dns.GetHostName();

        public static string DomainName => IPGlobalProperties.GetIPGlobalProperties().DomainName;

        public static IPAddress[] GetLocalNetworkAdressList()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                                   .Where(n => n.OperationalStatus == OperationalStatus.Up)
                                   .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                                   .Select(a => a.Address)
                                   .Where(a => a.AddressFamily == AddressFamily.InterNetwork || a.AddressFamily == AddressFamily.InterNetworkV6)
                                   .ToArray();
        }

        public static bool IsLocalHostAddress(IPAddress address)
        {
            return address != null && IPAddress.IsLoopback(address);
        }
    }
}
