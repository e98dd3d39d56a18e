/*
 * Models a trigger as a source token name plus lists of sources and keys that all share one match
 * condition. Parsing reads that condition once from TriggerSourceMatch and copies it onto every
 * source and key. Writing checks that they all agree and then emits the condition once as a single
 * tag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.RcpProxy.Events
{
    public class Trigger
    {
        public Trigger()
        {
            Sources = new List<Source>();
            Keys = new List<Key>();
            SourceTokenName = string.Empty;
        }

        internal Trigger(List<TagNode> tags)
        {
            SourceTokenName = tags.GetUniqueAndMandatoryTag(ConfigTag.TriggerSourceToken).ValueAsString();
            // TriggerSourceMatch is optional; without it, the byte 1 default applies to every
            // source and key in this trigger.
            var eventSourceMatch = (EventMatch) tags.GetOptionalUniqueTag(ConfigTag.TriggerSourceMatch, (byte) 1).ValueAsByte();

            var tempSource = new List<Source>();
            foreach (var item in tags.GetAllTags(ConfigTag.SourceGroup))
                tempSource.Add(new Source(item.SubTags) {MatchCondition = eventSourceMatch});
            Sources = tempSource;
            var tempKeys = new List<Key>();
            foreach (var item in tags.GetAllTags(ConfigTag.KeyGroup))
                tempKeys.Add(new Key(item.SubTags) {MatchCondition = eventSourceMatch});
            Keys = tempKeys;
        }

        public IList<Source> Sources { get; set; }
        public IList<Key> Keys { get; set; }
        public string SourceTokenName { get; set; }

        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();
            list.Add(new TagNode(ConfigTag.TriggerSourceToken, SourceTokenName ?? ""));

            // All sources must share one MatchCondition. An empty Sources list passes because it
            // forms zero groups.
            if (Sources.GroupBy(s => s.MatchCondition).Count() > 1)
                throw new RcpProxyException("Value of MatchCondition can not be different for same trigger object.");

            // With no sources the keys' mode, or else the default of 1, is used; a null Sources
            // throws on the line above, so the later null check is never reached for null.
            var eventSourceMatch = Sources.Select(s => s.MatchCondition)
                .Concat(Keys.Select(k => k.MatchCondition))
                .DefaultIfEmpty((EventMatch) 1).First();
            // Keys must match the chosen mode too, so sources set to 2 and one key set to 1
            // throws. Keys must also be non-null, because Keys.Select above runs before the null
            // check further down.
            if(!Keys.All(k => k.MatchCondition == eventSourceMatch))
                throw new RcpProxyException("Value of MatchCondition can not be different for same trigger object.");

            list.Add(new TagNode(ConfigTag.TriggerSourceMatch, (byte) eventSourceMatch));

            if (Sources != null)
                foreach (var source in Sources)
                    list.Add(new TagNode(ConfigTag.SourceGroup, source.GetTags()));
            if (Keys != null)
                foreach (var key in Keys)
                    list.Add(new TagNode(ConfigTag.KeyGroup, key.GetTags()));
            return list;
        }
    }
}
