/*
 * Represents one input of a device map as its id plus the topics mapped for it, parsed from an
 * InputGroup's sub-tags and written back in the same shape.
 */
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class OnvifInput
    {
        public OnvifInput()
        {
            Topics = new List<OnvifTopic>();
        }

        internal OnvifInput(List<TagNode> tags)
        {
            // InputId must appear exactly once, or GetUniqueAndMandatoryTag throws
            // RcpProxyException.
            InputId = tags.GetUniqueAndMandatoryTag(ConfigTag.InputId).ValueAsUShort();

            var tempTopics = new List<OnvifTopic>();
            foreach(var topic in tags.GetAllTags(ConfigTag.TopicGroup))
                tempTopics.Add(new OnvifTopic(topic.SubTags));
            Topics = tempTopics;
        }

        public IList<OnvifTopic> Topics { get; set; }
        public ushort InputId { get; set; }

        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();
            list.Add(new TagNode(ConfigTag.InputId, InputId));
            if (Topics != null)
                foreach (var onvifTopic in Topics)
                {
                    // Invalid topics are skipped, so an input that is written and then parsed can
                    // hold fewer topics. A null Topics list writes only the InputId tag.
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
