/*
 * Holds one generic event's topic name and three lists of name/value string pairs. The public
 * constructor leaves them empty, and the internal one fills them from a parsed TagNode list. It
 * reads the mandatory topic name first, then walks every source, key and condition group in turn.
 * From each group it takes the name and value sub-tags into Sources, Keys and Data.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    /// <summary>
    /// This class defines the generic event data. This needs to be public in order for this information to be displayed on GUI.
    /// </summary>
    public class GenericEventData
    {
        public string TopicName { get; set; } = string.Empty;
        /// <summary>
        /// The setters are private, so callers can add to these lists but cannot replace them or
        /// set them to null.
        /// </summary>
        public IList<Tuple<string, string>> Sources { get; private set; } = new List<Tuple<string, string>>();
        public IList<Tuple<string, string>> Data { get; private set; } = new List<Tuple<string, string>>();
        public IList<Tuple<string, string>> Keys { get; private set; } = new List<Tuple<string, string>>();

        public GenericEventData()
        {
        }

        internal GenericEventData(List<TagNode> tags)
            : this()
        {
            TopicName = tags.GetUniqueAndMandatoryTag(ConfigTag.TopicName).ValueAsString();

            foreach (var sourceDetails in tags.GetAllTags(ConfigTag.SourceGroup))
            {
                string sourceName = sourceDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.SourceName).ValueAsString();
                string sourceValue = sourceDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.SourceValue).ValueAsString();

                Sources.Add(new Tuple<string, string>(sourceName, sourceValue));
            }

            foreach (var keyDetails in tags.GetAllTags(ConfigTag.KeyGroup))
            {
                string keyName = keyDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.KeyName).ValueAsString();
                string keyValue = keyDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.KeyValue).ValueAsString();

                Keys.Add(new Tuple<string, string>(keyName, keyValue));
            }

            // Condition groups feed the Data list, with each pair taken from the group's DataName
            // and DataValue sub-tags.
            foreach (var conditionDetails in tags.GetAllTags(ConfigTag.ConditionGroup))
            {
                string dataName = conditionDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.DataName).ValueAsString();
                string dataValue = conditionDetails.SubTags.GetUniqueAndMandatoryTag(ConfigTag.DataValue).ValueAsString();

                Data.Add(new Tuple<string, string>(dataName, dataValue));
            }
        }
    }
}
