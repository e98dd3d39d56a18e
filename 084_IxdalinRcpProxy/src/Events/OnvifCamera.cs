/*
 * Represents one camera in a device map as its id plus the topics mapped for it, parsed from a
 * CameraGroup's sub-tags and written back in the same shape.
 */
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class OnvifCamera
    {
        public OnvifCamera()
        {
            Topics = new List<OnvifTopic>();
        }

        internal OnvifCamera(List<TagNode> tags)
        {
            // CameraId must appear exactly once, or GetUniqueAndMandatoryTag throws
            // RcpProxyException.
            CameraId = tags.GetUniqueAndMandatoryTag(ConfigTag.CameraId).ValueAsUShort();

            var tempTopics = new List<OnvifTopic>();
            foreach (var topic in tags.GetAllTags(ConfigTag.TopicGroup))
                tempTopics.Add(new OnvifTopic(topic.SubTags));
            Topics = tempTopics;
        }

        public IList<OnvifTopic> Topics { get; set; }
        public ushort CameraId { get; set; }

        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();
            list.Add(new TagNode(ConfigTag.CameraId, CameraId));
            if (Topics != null)
                foreach (var onvifTopic in Topics)
                {
                    // Topics that fail IsValid are dropped without notice, so writing and then
                    // re-parsing can return fewer topics than the list held.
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
