/*
 * Models one source condition of a trigger, including whether it triggers the event. It converts
 * to and from SourceTriggerEvent, SourceName, SourceType and SourceValue tags.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class Source: ISimpleItem
    {
        public Source()
        {
            Name = string.Empty;
            Value = string.Empty;
        }

        internal Source(List<TagNode> tags)
        {
            // Any non-zero byte reads as true, and GetTags writes only 0 or 1.
            TriggerEvent = tags.GetUniqueAndMandatoryTag(ConfigTag.SourceTriggerEvent).ValueAsBool();
            Name = tags.GetUniqueAndMandatoryTag(ConfigTag.SourceName).ValueAsString();
            Type = (OnvifDataType) (int) tags.GetUniqueAndMandatoryTag(ConfigTag.SourceType).ValueAsByte();
            Value = tags.GetUniqueAndMandatoryTag(ConfigTag.SourceValue).ValueAsString();
        }

        public bool TriggerEvent { get; set; }
        public string Name { get; set; }
        public OnvifDataType Type { get; set; }
        public string Value { get; set; }
        public EventMatch MatchCondition { get; set; }

        internal List<TagNode> GetTags()
        {
            return new List<TagNode>()
            {
                new TagNode(ConfigTag.SourceTriggerEvent, (byte) (TriggerEvent ? 1 : 0)),
                new TagNode(ConfigTag.SourceName, Name ?? ""),
                new TagNode(ConfigTag.SourceType, (byte)Type),
                new TagNode(ConfigTag.SourceValue, Value ?? "")
            };
        }

        /// <summary>
        /// Copies by writing tags and parsing them back. MatchCondition is assigned afterwards
        /// because GetTags does not carry it.
        /// </summary>
        public Source Clone()
        {
            return new Source(GetTags()) { MatchCondition = MatchCondition };
        }

        /// <summary>
        /// Compares type, trigger flag and match condition exactly, but compares name and value
        /// ignoring case, so "Door" and "DOOR" match. This overload is separate from object.Equals.
        /// </summary>
        public bool Equals(Source otherSource)
        {
            if (otherSource == null)
                return false;

            return otherSource.Type == Type && otherSource.TriggerEvent == TriggerEvent &&
                   otherSource.MatchCondition == MatchCondition &&
                   string.Equals(otherSource.Name, Name, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(otherSource.Value, Value, StringComparison.OrdinalIgnoreCase);
        }

    }
}
