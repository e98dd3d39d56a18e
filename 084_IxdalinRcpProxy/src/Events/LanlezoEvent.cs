/*
 * Models an event as lists of Conditions and Triggers plus its id and type, and converts both ways
 * between these objects and TagNode lists. Each class has an internal constructor that reads its
 * fields from tags and a GetTags method that writes them back in the same layout. A list from
 * GetTags can therefore be fed to the matching constructor. LanlezoEvent nests each condition and
 * trigger as a group tag holding that item's own tags, and IsValid checks that the event has
 * enough content.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.RcpProxy.Events
{
    /// <summary>
    /// This class defines the event data. This needs to be public in order for this information to be displayed on GUI.
    /// </summary>
    public class Condition : ISimpleItem
    {
        #region Constructor

        public Condition()
        {
            Name = string.Empty;
            Value = string.Empty;
        }

        internal Condition(List<TagNode> tags)
        {
            this.EventState = (EventState)tags.GetUniqueAndMandatoryTag(ConfigTag.EventState).ValueAsByte();
            // EventMatch may be absent, in which case the value 1 is used, cast to EventMatch.
            this.MatchCondition = (EventMatch)tags.GetOptionalUniqueTag(ConfigTag.EventMatch, (byte)1).ValueAsByte();
            this.Name = tags.GetUniqueAndMandatoryTag(ConfigTag.DataName).ValueAsString();
            this.Type = (OnvifDataType)tags.GetUniqueAndMandatoryTag(ConfigTag.DataType).ValueAsByte();
            this.Value = tags.GetUniqueAndMandatoryTag(ConfigTag.DataValue).ValueAsString();
        }

        #endregion

        #region Public methods

        public EventState EventState { get; set; }

        public EventMatch MatchCondition { get; set; }

        public string Name { get; set; }

        public OnvifDataType Type { get; set; }

        public string Value { get; set; }

        internal List<TagNode> GetTags()
        {
            // Every field is written, including the optional EventMatch, and a null Name or Value
            // becomes an empty string so the tag constructor can read it back.
            return new List<TagNode>
            {
                new TagNode(ConfigTag.EventState, (byte)EventState), // Mandatory tag
                new TagNode(ConfigTag.EventMatch, (byte)MatchCondition), // Optional tag
				new TagNode(ConfigTag.DataName, Name ?? ""), // Mandatory tag
                new TagNode(ConfigTag.DataType, (byte)Type), // Mandatory tag
                new TagNode(ConfigTag.DataValue, Value ?? ""), // Mandatory tag
            };
        }

        /// <summary>
        /// Creates a copy of the current Condition class.
        /// </summary>
        /// <returns>A copy of the current Condition class</returns>
        public Condition Clone()
        {
            // Copies by writing to tags and parsing them again, so the clone is a separate
            // Condition whose null strings come back as empty strings.
            return new Condition(GetTags());
        }

        #endregion
    }

    public class LanlezoEvent
    {
        #region Private members
        private LanlezoEventId eventId;
        #endregion

        #region Constructor
        public LanlezoEvent()
        {
            // Starts with empty, non-null lists, which IsValid still rejects until at least one
            // condition and one trigger are added.
            this.Conditions = new List<Condition>();
            this.Triggers = new List<Trigger>();
        }

        internal LanlezoEvent(List<TagNode> tags)
        {
            // The id is stored as its enum member name, and TryParse's result is ignored. If the
            // text names no member, eventId is left at the enum's default value.
            Enum.TryParse(tags.GetUniqueAndMandatoryTag(ConfigTag.EventId).ValueAsString(), out eventId);
            this.EventType = (EventType)tags.GetUniqueAndMandatoryTag(ConfigTag.EventType).ValueAsByte();

            var allConditions = new List<Condition>();
            foreach (var conditionTag in tags.GetAllTags(ConfigTag.ConditionGroup))
            {
                allConditions.Add(new Condition(conditionTag.SubTags));
            }

            this.Conditions = allConditions;

            var allTriggers = new List<Trigger>();
            foreach (var triggerTag in tags.GetAllTags(ConfigTag.TriggerGroup))
            {
                allTriggers.Add(new Trigger(triggerTag.SubTags));
            }

            this.Triggers = allTriggers;
        }

        #endregion

        #region Public methods

        public IList<Condition> Conditions { get; set; }

        public IList<Trigger> Triggers { get; set; }

        public LanlezoEventId EventId
        {
            get
            {
                return eventId;
            }
            set
            {
                eventId = value;
            }
        }

        public EventType EventType { get; set; }

        internal List<TagNode> GetTags()
        {
            List<TagNode> lanlezoEvents = new List<TagNode>();
            // Written as the member name, matching the Enum.TryParse in the tag constructor.
            lanlezoEvents.Add(new TagNode(ConfigTag.EventId, this.EventId.ToString()));
            lanlezoEvents.Add(new TagNode(ConfigTag.EventType, (byte)EventType));

            // Null lists are skipped rather than written as empty groups.
            if (Conditions != null)
            {
                foreach (var cond in Conditions)
                {
                    lanlezoEvents.Add(new TagNode(ConfigTag.ConditionGroup, cond.GetTags()));
                }
            }

            if (Triggers != null)
            {
                foreach (var trigger in Triggers)
                {
                    lanlezoEvents.Add(new TagNode(ConfigTag.TriggerGroup, trigger.GetTags()));
                }
            }

            return lanlezoEvents;
        }

        internal bool IsValid
        {
            get
            {
                // Valid only when both lists are non-null and non-empty and every trigger has at
                // least one source. For example, one condition plus a trigger whose Sources list
                // is empty gives false.
                if (this.Conditions == null || this.Triggers == null)
                {
                    return false;
                }
                if (this.Conditions.Count == 0 || this.Triggers.Count == 0)
                {
                    return false;
                }
                foreach (var trigger in this.Triggers)
                {
                    if (trigger.Sources == null || trigger.Sources.Count == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion
    }
}
