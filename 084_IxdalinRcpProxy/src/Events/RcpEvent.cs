/*
 * Carries one event's id, its state and its data as string pairs.
 */
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class RcpEvent
    {
        public LanlezoEventId Id { get; internal set; }
        public EventState State { get; internal set; }
        /// <summary>
        /// Data defaults to an empty list.
        /// </summary>
        public IEnumerable<System.Tuple<string, string>> Data { get; internal set; } = new List<System.Tuple<string, string>>();
    }
}
