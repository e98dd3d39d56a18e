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
    public class OnvifTopic
    {
        /// <remarks/>
        [XmlElement("Event")]
        public TopicEvent[] Event { get; set; }

        /// <remarks/>
        [XmlAttribute()]
        public string Name { get; set; }

        public OnvifTopic()
        {
            
        }

        public OnvifTopic(Ixdalin.RcpProxy.Events.OnvifTopic topic, bool useVariable)
        {
            Name = topic.Name;

            List<TopicEvent> eventList = new List<TopicEvent>();
            foreach (LanlezoEvent be in topic.Events)
            {
                TopicEvent te = new TopicEvent(be, useVariable);
                eventList.Add(te);
            }

            Event = eventList.ToArray();
        }

        internal Ixdalin.RcpProxy.Events.OnvifTopic GetCustomOnvifTopic(DeviceType deviceType)
        {
            var topicMapping = new Ixdalin.RcpProxy.Events.OnvifTopic
            {
                Name = Name
            };

            if (Event != null)
            {
                foreach (TopicEvent evt in Event)
                {
                    if (evt.Id.GetDeviceType() == deviceType)
                    {
                        topicMapping.Events.Add(evt.GetCustomLanlezoEvent());
                    }
                }
            }

            return topicMapping;
        }
    }
}
