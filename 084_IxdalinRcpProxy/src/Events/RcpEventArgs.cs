/*
 * Event arguments that bundle a timestamp, a line id, a device type and a read-only list of
 * RcpEvent items.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class RcpEventArgs: System.EventArgs
    {
        public DateTime DateTime { get; internal set; }
        public int LineId { get; internal set; }
        public DeviceType DeviceType { get; internal set; }
        public IReadOnlyList<RcpEvent> Events { get; internal set; }
    }
}
