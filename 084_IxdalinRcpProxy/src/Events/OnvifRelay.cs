/*
 * Represents one relay of a device map as its id plus the topics mapped for it, parsed from a
 * RelayGroup's sub-tags and written back in the same shape.
 */
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class OnvifRelay
    {
        public OnvifRelay()
        {
            Topics = new List<OnvifTopic>();
        }

        internal OnvifRelay(List<TagNode> tags)
        {
            // RelayId must appear exactly once, or GetUniqueAndMandatoryTag throws
            // RcpProxyException.
            RelayId = tags.GetUniqueAndMandatoryTag(ConfigTag.RelayId).ValueAsUShort();

            var tempTopics = new List<OnvifTopic>();
            foreach (var topic in tags.GetAllTags(ConfigTag.TopicGroup))
                tempTopics.Add(new OnvifTopic(topic.SubTags));
            Topics = tempTopics;
        }

        public IList<OnvifTopic> Topics { get; set; }
        public ushort RelayId { get; set; }

        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();
            list.Add(new TagNode(ConfigTag.RelayId, RelayId));
            if (Topics != null)
                foreach (var onvifTopic in Topics)
                {
                    // Invalid topics are skipped, so a relay that is written and then parsed can
                    // hold fewer topics. A null Topics list writes only the RelayId tag.
                    if (!onvifTopic.IsValid)
                    {
                        continue;
                    }

                    list.Add(new TagNode(ConfigTag.TopicGroup, onvifTopic.GetTags()));
                }
            return list;
        }
    }
}
