/*
 * Describes an ONVIF event topic: its name, an editable display name, and mutable lists of item
 * descriptions for sources, data and keys. Equality and hashing use only the topic name, ignoring
 * case, so topics differing only in case count as equal in sets and dictionary keys.
 */
namespace Ixdalin.OnvifProxy
{
    using System;
    using System.Collections.Generic;

    public class OnvifTopic
    {
        private List<OnvifSimpleItemType> sources;
        private List<OnvifSimpleItemType> data;
        private List<OnvifSimpleItemType> keys;

        public OnvifTopic()
        {
            this.TopicName = string.Empty;
            this.TopicDisplayName = string.Empty;
            this.sources = new List<OnvifSimpleItemType>();
            this.keys = new List<OnvifSimpleItemType>();
            this.data = new List<OnvifSimpleItemType>();
        }

        internal OnvifTopic(string topicName) : this()
        {
            this.TopicName = topicName;
            // The display name starts out as the topic name until a caller sets it.
            this.TopicDisplayName = this.TopicName;
        }

        public string TopicName { get; private set; }

        public string TopicDisplayName { get; set; }

        public IList<OnvifSimpleItemType> Sources => this.sources;

        public IList<OnvifSimpleItemType> Data => this.data;

        public IList<OnvifSimpleItemType> Keys => this.keys;

        public override bool Equals(object obj)
        {
            var otherTopic = obj as OnvifTopic;
            return otherTopic != null && string.Equals(TopicName, otherTopic.TopicName,
                StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // A null name hashes like an empty one, keeping equal topics on equal hashes since two
            // null names compare equal.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.TopicName ?? string.Empty);
        }
    }
}
