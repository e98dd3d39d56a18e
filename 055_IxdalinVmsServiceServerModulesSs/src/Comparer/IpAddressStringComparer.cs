using System;
using System.Collections.Generic;
using System.Net;
using Ixdalin.Net;

namespace Ixdalin.Vms.Service.Server.Modules.SshServerConfigProvider.Comparer
{
    public class IpAddressStringComparer : IComparer<String>
    {
        public static readonly IpAddressStringComparer Instance = new IpAddressStringComparer();

        /// <summary>
        /// Numeric ordering is used only if both strings parse as IP addresses; otherwise
        /// culture-sensitive string comparison applies.
        /// </summary>
        public int Compare(String x, String y)
        {
            if (IpAddressWithPort.TryParse(x, 0, out var addressX) &&
                IpAddressWithPort.TryParse(y, 0, out var addressY))
            {
                // Port is compared only when the addresses are equal.
                return IpEndPointComparer.Instance.Compare((IPEndPoint)addressX, (IPEndPoint)addressY);
            }
            return string.Compare(x, y);
        }
    }
}
