using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    using Ixdalin.RcpProxy.Events;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class EventConditions
    {
        public EventConditions()
        {
        }

        public EventConditions(IList<Condition> conditions)
        {
            var tempConditionTypes = new List<ConditionType>();
            var conditionTypeNames = new List<EventState>();
            var onConditions = conditions.Where(c => c.EventState == EventState.On);
            var offConditions = conditions.Where(c => c.EventState == EventState.Off);
            AddConditionType(onConditions, EventState.On, tempConditionTypes, conditionTypeNames);
            AddConditionType(offConditions, EventState.Off, tempConditionTypes, conditionTypeNames);

            Items = tempConditionTypes.ToArray();
            ItemsElementName = conditionTypeNames.ToArray();
        }

        internal IList<Condition> GetCustomConditions()
        {
            IList<Condition> customConditions = new List<Condition>();
            if (Items != null && ItemsElementName != null && Items.Length == ItemsElementName.Length)
            {
                for (int i = 0; i < Items.Length; i++)
                {
                    var conditionType = Items[i];
                    var eventState = ItemsElementName[i];
                    if (conditionType.Items != null && conditionType.ItemsElementName != null && conditionType.Items.Length == conditionType.ItemsElementName.Length)
                    {
                        var matchCondition = conditionType.Match;
                        for (int j = 0; j < conditionType.Items.Length; j++)
                        {
                            var simpleItem = conditionType.Items[j];
                            var itemName = conditionType.ItemsElementName[j];
                            if (itemName == SimpleItemTypeName.Data)
                            {
                                var condition = new Condition
                                {
                                    EventState = eventState,
                                    Name = simpleItem.Name,
                                    Type = simpleItem.Type,
                                    Value = simpleItem.Value,
                                    MatchCondition = matchCondition
                                };

                                customConditions.Add(condition);
                            }
                        }
                    }
                }
            }

            return customConditions;
        }

        private static void AddConditionType(IEnumerable<Condition> conditions, EventState eventState, ICollection<ConditionType> conditionTypes, ICollection<EventState> conditionTypeNames)
        {
            if (conditions.Any())
            {
                var conditionType = new ConditionType();
                var items = new List<SimpleItemType>();
                var itemNames = new List<SimpleItemTypeName>();
                foreach (var condition in conditions)
                {
                    items.Add(new SimpleItemType { Name = condition.Name, Type = condition.Type, Value = condition.Value });
                    itemNames.Add(SimpleItemTypeName.Data);
                }

                conditionType.Items = items.ToArray();
                conditionType.ItemsElementName = itemNames.ToArray();
                conditionType.Match = conditions.First().MatchCondition;
                conditionTypes.Add(conditionType);
                conditionTypeNames.Add(eventState);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Off", typeof(ConditionType))]
        [System.Xml.Serialization.XmlElementAttribute("On", typeof(ConditionType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public ConditionType[] Items
        {
            get;
            set;
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public EventState[] ItemsElementName
        {
            get;
            set;
        }
    }
}
