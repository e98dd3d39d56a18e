using System.Net;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer
{
    public class IpAddressComparer : System.Collections.Generic.IComparer<IPAddress>
    {
        public static readonly IpAddressComparer Instance = new IpAddressComparer();

        /// <summary>
        /// Orders by address bytes, so IPv4 (4 bytes) and IPv6 (16 bytes) compare by content, then
        /// length.
        /// </summary>
        public int Compare(IPAddress x, IPAddress y)
        {
            return ByteArrayComparer.Instance.Compare(x?.GetAddressBytes(), y?.GetAddressBytes());
        }
    }
}
