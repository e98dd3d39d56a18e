/*
 * Event data reporting whether a connection is online, and its status code.
 */
using System;

namespace Ixdalin.RcpProxy
{
    public class ConnectionStateChangeArgs : EventArgs
    {
        public bool IsOnline { get; internal set; }

        public RcpStatusCode Status { get; internal set; }
    }
}
