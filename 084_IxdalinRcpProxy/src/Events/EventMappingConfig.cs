/*
 * Holds the event mappings for a set of devices. It is either built empty or built from parsed
 * top-level tags, and it turns back into one DeviceGroup tag per device.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.RcpProxy.Events
{
    public class EventMappingConfig
    {
        public EventMappingConfig()
        {
            OnvifDeviceMaps = new List<OnvifDeviceEventMap>();
        }

        internal EventMappingConfig(List<TagNode> tags)
        {
            var tempOnvifDeviceMaps = new List<OnvifDeviceEventMap>();
            // Only DeviceGroup tags at this level become devices, and any other top-level tag is
            // ignored.
            foreach (var onvifDevice in tags.Where(od => od.TagCode == ConfigTag.DeviceGroup))
                tempOnvifDeviceMaps.Add(new OnvifDeviceEventMap(onvifDevice.SubTags));
            OnvifDeviceMaps = tempOnvifDeviceMaps;
        }

        public IList<OnvifDeviceEventMap> OnvifDeviceMaps { get; set; }

        internal IList<TagNode> GetTags()
        {
            var list = new List<TagNode>();

            // A null OnvifDeviceMaps gives an empty list instead of throwing.
            if (OnvifDeviceMaps != null)
                foreach (var onvifDevice in OnvifDeviceMaps)
                {
                    var deviceTags = onvifDevice.GetTags();
                    var deviceGroupTag = new TagNode(ConfigTag.DeviceGroup, deviceTags);
                    list.Add(deviceGroupTag);
                }
            return list;
        }
    }
}
