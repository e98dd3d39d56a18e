using System;
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    /// <summary>
    /// Display list item for a LANLEZO event received from the VSG (monitor view), and an entry of
    /// the LANLEZO event filter.
    /// </summary>
    public class LanlezoEventListItem
    {
        public DateTime EventTime { get; set; }

        public int LineId { get; set; }

        public DeviceType DeviceType { get; set; }

        public LanlezoEventId EventId { get; set; }

        public string EventName { get; set; }

        public EventState State { get; set; }

        public string Tooltip { get; set; }

        public override string ToString()
        {
            return string.Format("LANLEZO Event: {{Event: {0}, State: {1}, {2} {3}, DateTime: {4}}}", EventName, State, DeviceType, LineId, EventTime);
        }
    }
}
