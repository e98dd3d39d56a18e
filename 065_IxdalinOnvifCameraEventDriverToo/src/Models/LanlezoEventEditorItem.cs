using System.Collections.Generic;
using System.Linq;

using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <summary>
    /// Model containing the data relevant to LANLEZO Event.
    /// </summary>
    public class LanlezoEventEditorItem
    {
        /// <summary>
        /// The encoder id
        /// </summary>
        public ushort DeviceId { get; set; }

        /// <summary>
        /// The LANLEZO event Id
        /// </summary>
        public LanlezoEventId LanlezoEventId { get; set; }

        /// <summary>
        /// The event state i.e. On/Off
        /// </summary>
        public EventState EventState { get; set; }

        /// <summary>
        /// Onvif topic name
        /// </summary>
        public string TopicName { get; set; } = string.Empty;

        /// <summary>
        /// The event sources list
        /// </summary>
        public IList<Source> Sources { get; } = new List<Source>();

        /// <summary>
        /// The condition list
        /// </summary>
        public IList<Condition> Conditions { get; set; } = new List<Condition>();

        /// <summary>
        /// Flag indicating LANLEZO Event has valid data
        /// </summary>
        public bool IsValid => !string.IsNullOrWhiteSpace(TopicName) && Sources.Any() && Conditions.Any();
    }
}
