/*
 * Represents a named topic and the events mapped under it. It is parsed from a TopicGroup's
 * sub-tags and written back as one TopicName tag followed by one EventGroup per event.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.RcpProxy.Events
{
    public class OnvifTopic
    {
        public OnvifTopic()
        {
            Events = new List<LanlezoEvent>();
            Name = string.Empty;
        }

        internal OnvifTopic(List<TagNode> tags)
        {
            Name = tags.GetUniqueAndMandatoryTag(ConfigTag.TopicName).ValueAsString();
            var tempEvents = new List<LanlezoEvent>();
            foreach (var item in tags.GetAllTags(ConfigTag.EventGroup))
                tempEvents.Add(new LanlezoEvent(item.SubTags));
            Events = tempEvents;
        }

        public IList<LanlezoEvent> Events { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// A topic is valid only when its name is not blank, its event list is not null and every
        /// event is valid; an empty event list still passes.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Name) || Events == null)
                {
                    return false;
                }

                if (Events.Any(e => !e.IsValid))
                {
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// No validity check happens here; the camera, input and relay writers call IsValid before
        /// they use this method.
        /// </summary>
        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();

            list.Add(new TagNode(ConfigTag.TopicName, Name ?? ""));
            if (Events != null)
                foreach (var evt in Events)
                    list.Add(new TagNode(ConfigTag.EventGroup, evt.GetTags()));
            return list;
        }
    }
}
