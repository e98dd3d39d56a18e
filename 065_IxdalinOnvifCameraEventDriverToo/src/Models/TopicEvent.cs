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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class TopicEvent
    {
        /// <remarks/>
        public EventConditions Conditions { get; set; }

        /// <remarks/>
        [XmlArrayItem("Trigger", IsNullable = false)]
        public TriggerType[] Triggers { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public LanlezoEventId Id { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public EventType EventType { get; set; }

        public TopicEvent()
        {
            
        }

        public TopicEvent(LanlezoEvent lanlezoEvent, bool useVariable)
        {
            Id = lanlezoEvent.EventId;
            EventType = lanlezoEvent.EventType;
            Conditions = new EventConditions(lanlezoEvent.Conditions);

            string varName = useVariable ? Id.GetVariableName() : string.Empty;
            // create triggers
            List<TriggerType> triggerList = new List<TriggerType>();
            foreach (Trigger trigger in lanlezoEvent.Triggers)
            {
                TriggerType triggerType = new TriggerType(trigger, varName);
                triggerList.Add(triggerType);
            }

            Triggers = triggerList.ToArray();
        }

        internal LanlezoEvent GetCustomLanlezoEvent()
        {
            LanlezoEvent customEvent = new LanlezoEvent
            {
                EventId = Id,
                EventType = EventType,
                Conditions = Conditions.GetCustomConditions()
            };

            if (Triggers != null)
            {
                foreach (TriggerType t in Triggers)
                {
                    Trigger customTrigger = t.GetCustomTrigger();
                    customEvent.Triggers.Add(customTrigger);
                }
            }

            return customEvent;
        }
    }
}
