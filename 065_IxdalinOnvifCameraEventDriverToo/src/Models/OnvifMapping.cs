using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Ixdalin.OnvifCameraEventDriverTool.Properties;
using Ixdalin.RcpProxy.Events;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.7.3081.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class OnvifMapping
    {
        /// <remarks/>
        public OnvifDevice Device { get; set; }

        /// <remarks/>
        [XmlArrayItemAttribute("Topic", IsNullable=false)]
        public OnvifTopic[] Mapping { get; set; }

        /// <remarks/>
        [XmlArrayItemAttribute("Comment", IsNullable = false)]
        public MappingComment[] History { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string MappingTableName { get; set; }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public ushort Version { get; set; }

        public OnvifMapping()
        {
            Device = new OnvifDevice();
        }

        public OnvifMapping(OnvifDeviceEventMap deviceEventMap, bool useVariables = false)
        {
            // create device
            Device = new OnvifDevice
            {
                Manufacturer = deviceEventMap.Manufacturer,
                ModelsShortName = deviceEventMap.Model,
                ManufacturerDefaultSpecified = false
            };
            
            // create device models. RCP Doesn't return this information
            Device.Model = new[] { new DeviceModel { Firmware = "Unknown", Name = deviceEventMap.Model } };

            // history
            MappingTableName = deviceEventMap.MappingTableName;
            Version = deviceEventMap.FileVersion;
            History = new[] { new MappingComment{Author = Resources.Title, Date = DateTime.Now, Version = deviceEventMap.FileVersion, Value = "EMF file created by " + Resources.Title + " using template."} };

            // create topics
            AddTopics(deviceEventMap, useVariables);
        }

        private void AddTopics(OnvifDeviceEventMap deviceEventMap, bool useVariables)
        {
            // create topics from cameras
            List<OnvifTopic> topics = new List<OnvifTopic>();

            foreach (var camera in deviceEventMap.Cameras)
            {
                var topicList = GetEventTopic(camera.Topics, useVariables);
                topics.AddRange(topicList);
            }

            //create topics from relays
            foreach (var relay in deviceEventMap.Relays)
            {
                var topicList = GetEventTopic(relay.Topics, useVariables);
                topics.AddRange(topicList);
            }

            // create topics from inputs
            foreach (var relay in deviceEventMap.Inputs)
            {
                var topicList = GetEventTopic(relay.Topics, useVariables);
                topics.AddRange(topicList);
            }

            Dictionary<string, OnvifTopic> mappings = new Dictionary<string, OnvifTopic>();
            // fix duplications: happens on mic devices (there are 48 "audio sensor configuration change" on 9000 and 7000 cameras )
            foreach (var topic in topics)
            {
                var key = topic.Name.ToLower();
                if (mappings.ContainsKey(key))
                {
                    var events = mappings[key].Event.ToList();
                    foreach (var evt in topic.Event)
                    {
                        if (events.Any(e => e.Id == evt.Id) == false)
                        {
                            events.Add(evt);
                        }
                    }

                    mappings[key].Event = events.ToArray();
                }
                else
                {
                    mappings[key] = topic;
                }
            }

            Mapping = mappings.Values.ToArray();
        }

        private IEnumerable<OnvifTopic> GetEventTopic(IList<Ixdalin.RcpProxy.Events.OnvifTopic> topics, bool useVariable)
        {
            var topicList = new List<OnvifTopic>();
            foreach (var topic in topics)
            {
                if (topic.IsValid)
                {
                    var eventTopic = new OnvifTopic(topic, useVariable);
                    topicList.Add(eventTopic);
                }
            }

            return topicList;
        }
    }
}
