/*
 * Models one key condition of a trigger as a name, a data type and a value, read from and written
 * to KeyName, KeyType and KeyValue tags.
 */
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    public class Key : ISimpleItem
    {
        public Key()
        {
            Name = string.Empty;
            Value = string.Empty;
        }

        internal Key(List<TagNode> tags)
        {
            Name = tags.GetUniqueAndMandatoryTag(ConfigTag.KeyName).ValueAsString();
            // The type travels as a single byte, because GetTags casts it to byte, so only
            // data-type values from 0 to 255 survive a round trip.
            Type = (OnvifDataType) (int) tags.GetUniqueAndMandatoryTag(ConfigTag.KeyType).ValueAsByte();
            Value = tags.GetUniqueAndMandatoryTag(ConfigTag.KeyValue).ValueAsString();
        }

        public string Name { get; set; }
        public OnvifDataType Type { get; set; }
        public string Value { get; set; }
        public EventMatch MatchCondition { get; set; }

        /// <summary>
        /// MatchCondition is not written here; Trigger sets it when parsing, from its own tag. Null
        /// strings are written as empty.
        /// </summary>
        internal List<TagNode> GetTags()
        {
            return new List<TagNode>()
            {
                new TagNode(ConfigTag.KeyName, Name ?? ""),
                new TagNode(ConfigTag.KeyType, (byte)Type),
                new TagNode(ConfigTag.KeyValue, Value ?? "")
            };
        }
    }
}
