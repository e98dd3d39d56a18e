using System.Collections.Generic;
using System.Net;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer
{
    public class IpEndPointComparer : IComparer<IPEndPoint>
    {
        public static readonly IpEndPointComparer Instance = new IpEndPointComparer();

        /// <summary>
        /// Null endpoints sort first, then endpoints are ordered by address and then by port.
        /// </summary>
        public int Compare(IPEndPoint x, IPEndPoint y)
        {
            if (x == null) return (y != null) ? -1 : 0;
            if (y == null) return 1;
            int result = IpAddressComparer.Instance.Compare(x.Address, y.Address);
            if (result != 0) return result;
            return IntComparer.Instance.Compare(x.Port, y.Port);
        }
    }
}
