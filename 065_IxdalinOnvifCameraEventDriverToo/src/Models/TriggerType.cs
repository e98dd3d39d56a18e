using System.Collections.Generic;
using System.Xml.Serialization;
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TriggerType : ConditionType
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SourceToken { get; set; }

        public TriggerType()
        {
            
        }

        public TriggerType(Trigger trigger, string variableName)
        {
            this.SourceToken = string.IsNullOrWhiteSpace(variableName) ? trigger.SourceTokenName : variableName;

            List<SimpleItemType> items = new List<SimpleItemType>();
            List<SimpleItemTypeName> itemNames = new List<SimpleItemTypeName>();
            EventMatch eventMatch = EventMatch.Any;

            // create sources
            foreach (Source sourceItem in trigger.Sources)
            {
                items.Add(new SimpleItemType()
                {
                    Name = sourceItem.Name,
                    Type = sourceItem.Type,
                    Value = string.IsNullOrWhiteSpace(variableName) ? sourceItem.Value : variableName,
                });

                itemNames.Add(SimpleItemTypeName.Source);
                eventMatch = sourceItem.MatchCondition;
            }

            // create keys
            foreach (Key keyItem in trigger.Keys)
            {
                items.Add(new SimpleItemType()
                {
                    Name = keyItem.Name,
                    Type = keyItem.Type,
                    Value = string.IsNullOrWhiteSpace(variableName) ? keyItem.Value : variableName,
                });

                itemNames.Add(SimpleItemTypeName.Key);
                eventMatch = keyItem.MatchCondition;
            }

            Match = eventMatch;
            Items = items.ToArray();
            ItemsElementName = itemNames.ToArray();
        }

        internal Trigger GetCustomTrigger()
        {
            Trigger customTrigger = new Trigger
            {
                SourceTokenName = SourceToken
            };

            if (Items != null && ItemsElementName != null && (Items.Length == ItemsElementName.Length))
            {
                for (int index = 0; index < Items.Length; index++)
                {
                    SimpleItemType item = Items[index];
                    SimpleItemTypeName itemName = ItemsElementName[index];
                    if (itemName == SimpleItemTypeName.Source)
                    {
                        Source source = new Source
                        {
                            TriggerEvent = true, // mapping files from EMF have only 1 trigger
                            Name = item.Name,
                            Type = item.Type,
                            Value = item.Value,
                            MatchCondition = Match,
                        };
                        customTrigger.Sources.Add(source);
                    }
                    else if (itemName == SimpleItemTypeName.Key)
                    {
                        Key key = new Key
                        {
                            Name = item.Name,
                            Type = item.Type,
                            Value = item.Value,
                            MatchCondition = Match,
                        };

                        customTrigger.Keys.Add(key);
                    }
                }
            }

            return customTrigger;
        }
    }
}
