/*
 * Converts an ONVIF device event map into editor items, one for ON and one for OFF for each device
 * and editable LANLEZO event, then writes edited items back as topics. The constructor runs
 * SplitOnOffConditions. For every camera (video and audio ids), relay and input, it finds the
 * template events with each id and builds items from their state-filtered conditions.
 * GetLanlezoEventEditor returns the stored item instances, so changes made to them are what
 * UpdateMappingTemplate writes back. UpdateMappingTemplate clears each device's Topics and
 * rebuilds them, merging ON and OFF into one event when topic and sources match. Dispose empties
 * the items and drops the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.RcpProxy.Events;
using Ixdalin.Infrastructure.ArgumentGuard;
using OnvifTopic = Ixdalin.RcpProxy.Events.OnvifTopic;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    /// <summary>
    /// Keeps the caller's map object itself, and UpdateMappingTemplate rewrites its Topics
    /// collections in place.
    /// </summary>
    internal class MappingTemplateEditor : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger(
            typeof(MappingTemplateEditor));

        private OnvifDeviceEventMap onvifDeviceEventMap;
        /// <summary>
        /// Searched linearly by device id, event id and state. When two items share that key, the
        /// first one added is returned.
        /// </summary>
        private IList<LanlezoEventEditorItem> lanlezoEvents;

        public MappingTemplateEditor(OnvifDeviceEventMap onvifDeviceEventMap)
        {
            ArgumentGuard.VerifyNullObject(onvifDeviceEventMap, "onvifDeviceEventMap");

            this.lanlezoEvents = new List<LanlezoEventEditorItem>();
            this.onvifDeviceEventMap = onvifDeviceEventMap;

            // This must come after lanlezoEvents is created, because the split adds the editor items
            // to that list.
            this.SplitOnOffConditions();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Callers still holding items from GetLanlezoEventEditor see them emptied as well.
                foreach (var lanlezoEvent in lanlezoEvents)
                {
                    lanlezoEvent.Conditions.Clear();
                    lanlezoEvent.Sources.Clear();
                }
                this.lanlezoEvents.Clear();

                // With the map null, later UpdateMappingTemplate calls do nothing.
                this.onvifDeviceEventMap = null;
            }
        }

        /// <summary>
        /// Returns null when nothing matches: an id that is not editable for the device, a device
        /// not in the map at construction, more than two template entries, or any lookup after
        /// Dispose.
        /// </summary>
        public LanlezoEventEditorItem GetLanlezoEventEditor(ushort deviceId, LanlezoEventId lanlezoEventId, EventState eventState)
        {
            return lanlezoEvents.FirstOrDefault(lanlezoEvent =>
                lanlezoEvent.DeviceId == deviceId &&
                lanlezoEvent.LanlezoEventId == lanlezoEventId &&
                lanlezoEvent.EventState == eventState);
        }

        public void UpdateMappingTemplate()
        {
            if (this.onvifDeviceEventMap != null)
            {
                foreach (OnvifCamera camera in this.onvifDeviceEventMap.Cameras)
                {
                    // Topics is rebuilt only from the editor items, so the collection ends up
                    // holding exactly what the items describe.
                    camera.Topics.Clear();

                    // gather topics of cameras; it's possible to get the same topic from the different events
                    IList<OnvifTopic> topics = new List<OnvifTopic>();
                    // Video and audio ids feed one topics list per camera, so MergeSimilarTopics
                    // can join their topics by name.
                    foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Video))
                    {
                        this.UpdateMappingTemplate(camera.CameraId, lanlezoEventId, topics);
                    }

                    foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Audio))
                    {
                        this.UpdateMappingTemplate(camera.CameraId, lanlezoEventId, topics);
                    }

                    // merge topics and add to template
                    foreach (var topic in this.MergeSimilarTopics(topics))
                    {
                        camera.Topics.Add(topic);
                    }
                }

                // Inputs and relays follow the camera pattern, each with its own device type.
                foreach (var input in this.onvifDeviceEventMap.Inputs)
                {
                    input.Topics.Clear();

                    IList<OnvifTopic> topics = new List<OnvifTopic>();
                    foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Input))
                    {
                        this.UpdateMappingTemplate(input.InputId, lanlezoEventId, topics);
                    }

                    foreach (var topic in this.MergeSimilarTopics(topics))
                    {

                        input.Topics.Add(topic);
                    }
                }

                foreach (var relay in this.onvifDeviceEventMap.Relays)
                {
                    relay.Topics.Clear();

                    IList<OnvifTopic> topics = new List<OnvifTopic>();

                    foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Relay))
                    {
                        this.UpdateMappingTemplate(relay.RelayId, lanlezoEventId, topics);
                    }

                    foreach (var topic in this.MergeSimilarTopics(topics))
                    {
                        relay.Topics.Add(topic);
                    }
                }
            }
        }

        /// <summary>
        /// When the ON or the OFF item does not exist for this device and event, an empty item
        /// is used in its place.
        /// </summary>
        private void UpdateMappingTemplate(ushort deviceId, LanlezoEventId lanlezoEventId, IList<OnvifTopic> topics)
        {
            LanlezoEventEditorItem onEditorItem = this.GetLanlezoEventEditor(deviceId, lanlezoEventId, EventState.On)
                ?? this.CreateEmptyLanlezoEventEditorItem(deviceId, lanlezoEventId, EventState.On);
            LanlezoEventEditorItem offEditorItem = this.GetLanlezoEventEditor(deviceId, lanlezoEventId, EventState.Off)
                ?? this.CreateEmptyLanlezoEventEditorItem(deviceId, lanlezoEventId, EventState.Off);

            // Nothing is emitted for this device and event when neither state is valid.
            if (!onEditorItem.IsValid && !offEditorItem.IsValid)
            {
                return;
            }

            // Names are compared ignoring case, matching the lowercase keys used in
            // MergeSimilarTopics. When the names differ, each valid item gets its own topic, and
            // an invalid one adds nothing.
            if (!String.Equals(onEditorItem.TopicName, offEditorItem.TopicName, StringComparison.OrdinalIgnoreCase))
            {
                // different topics. They need to be set seperately on the template.
                this.AddOnvifTopic(topics, onEditorItem);
                this.AddOnvifTopic(topics, offEditorItem);
            }
            else
            {
                // same topic
                bool mergeLanlezoEvent = onEditorItem.Sources.Count == offEditorItem.Sources.Count;
                // Merging needs equal source counts and every ON source equal to some OFF source.
                // For example, ON {A,B} and OFF {B,A} merge, while ON {A} and OFF {A,B} do not.
                if (mergeLanlezoEvent)
                {
                    // same sources
                    foreach (Source srcOn in onEditorItem.Sources)
                    {
                        mergeLanlezoEvent &= offEditorItem.Sources.Any(srcOff => srcOn.Equals(srcOff));
                    }
                }

                if (mergeLanlezoEvent)
                {
                    // both LANLEZO events are included on the same topic.
                    OnvifTopic topic = this.AddOnvifTopic(topics, onEditorItem);
                    // AddOnvifTopic returns null only when the ON item is not valid, and the OFF
                    // item then gets a topic of its own.
                    if (topic == null)
                    {
                        // this is the case if the topic name is empty. 
                        // Do not merge and add a second topic.
                        this.AddOnvifTopic(topics, offEditorItem);
                    }
                    else
                    {
                        // merge ON and OFF conditions into one LANLEZO event
                        LanlezoEvent lanlezoEvent = topic.Events.FirstOrDefault();
                        // The topic is new, so its first event is the one just built from the ON
                        // item. Its trigger already carries the shared sources, so only the OFF
                        // conditions are appended.
                        if (lanlezoEvent != null)
                        {
                            foreach (Condition condition in offEditorItem.Conditions)
                            {
                                lanlezoEvent.Conditions.Add(condition);
                            }
                        }
                    }
                }
                else
                {
                    // both LANLEZO events need two different topics
                    OnvifTopic topic = this.AddOnvifTopic(topics, onEditorItem);
                    if (topic == null)
                    {
                        // this is the case if the topic name is empty. 
                        // Do not merge and add a second topic.
                        this.AddOnvifTopic(topics, offEditorItem);
                    }
                    else
                    {
                        // Sources differ, so OFF becomes a second event with its own trigger
                        // inside the ON topic. AddLanlezoEvent adds nothing if OFF is invalid.
                        this.AddLanlezoEvent(offEditorItem, topic);
                    }
                }
            }
        }

        /// <summary>
        /// Keys are lowercase names. The first topic seen keeps its object and casing, and later
        /// topics with the same name hand over their events. For example, "Motion" followed by
        /// "motion" yields one topic named "Motion" holding both topics' events.
        /// </summary>
        private IEnumerable<OnvifTopic> MergeSimilarTopics(IList<OnvifTopic> topics)
        {
            IDictionary<string, OnvifTopic> mergedTopics = new Dictionary<string, OnvifTopic>();

            // merge same topics
            foreach (OnvifTopic topic in topics)
            {
                var topicName = topic.Name.ToLower();

                if (mergedTopics.ContainsKey(topicName))
                {
                    // topic is already included, merge LANLEZO events into that topic
                    foreach (LanlezoEvent lanlezoEvent in topic.Events)
                    {
                        mergedTopics[topicName].Events.Add(lanlezoEvent);
                    }
                }
                else
                {
                    // topic is not in list yet
                    mergedTopics[topicName] = topic;
                }
            }

            return mergedTopics.Values;
        }

        /// <summary>
        /// Creates a new topic on every call, even for a name already in the list. Duplicates are
        /// joined later by MergeSimilarTopics. An invalid item leaves the list unchanged.
        /// </summary>
        private OnvifTopic AddOnvifTopic(IList<OnvifTopic> topics, LanlezoEventEditorItem editorItem)
        {
            if (editorItem.IsValid)
            {
                OnvifTopic topic = new OnvifTopic { Name = editorItem.TopicName };
                this.AddLanlezoEvent(editorItem, topic);

                topics.Add(topic);
                return topic;
            }

            return null;
        }

        private LanlezoEvent AddLanlezoEvent(LanlezoEventEditorItem editorItem, OnvifTopic topic)
        {
            if (editorItem.IsValid)
            {
                // Each valid item becomes one event with its event type and one trigger named
                // through LanlezoEventHelper. The item's sources go onto that trigger and its
                // conditions onto the event.
                LanlezoEvent lanlezoEvent = new LanlezoEvent
                {
                    EventId = editorItem.LanlezoEventId,
                    EventType = LanlezoEventHelper.GetEventType(editorItem.LanlezoEventId),
                };

                lanlezoEvent.Triggers.Add(new Trigger
                {
                    SourceTokenName = LanlezoEventHelper.GetVariableName(editorItem.LanlezoEventId)
                });
                Trigger trigger = lanlezoEvent.Triggers.First();

                foreach (Source source in editorItem.Sources)
                {
                    trigger.Sources.Add(source);
                }

                foreach (Condition condition in editorItem.Conditions)
                {
                    lanlezoEvent.Conditions.Add(condition);
                }

                topic.Events.Add(lanlezoEvent);

                return lanlezoEvent;
            }

            return null;
        }

        /// <summary>
        /// Every device gets items for every editable id of its device types, so the item list is
        /// complete before any editor lookups.
        /// </summary>
        private void SplitOnOffConditions()
        {
            // cameras
            foreach (OnvifCamera onvifTopic in this.onvifDeviceEventMap.Cameras)
            {
                foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Video))
                {
                    IEnumerable<LanlezoEventTopicPair> lanlezoTopicPairs = this.GetLanlezoEventFromTemplate(
                        onvifTopic.Topics, lanlezoEventId);

                    this.AddLanlezoEventEditorItem(onvifTopic.CameraId, lanlezoEventId, lanlezoTopicPairs);
                }

                foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Audio))
                {
                    IEnumerable<LanlezoEventTopicPair> lanlezoTopicPairs = this.GetLanlezoEventFromTemplate(
                        onvifTopic.Topics, lanlezoEventId);

                    this.AddLanlezoEventEditorItem(onvifTopic.CameraId, lanlezoEventId, lanlezoTopicPairs);
                }
            }

            // relays
            foreach (OnvifRelay onvifTopic in this.onvifDeviceEventMap.Relays)
            {
                foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Relay))
                {
                    IEnumerable<LanlezoEventTopicPair> lanlezoTopicPairs = this.GetLanlezoEventFromTemplate(
                        onvifTopic.Topics, lanlezoEventId);

                    this.AddLanlezoEventEditorItem(onvifTopic.RelayId, lanlezoEventId, lanlezoTopicPairs);
                }
            }

            // inputs
            foreach (OnvifInput onvifTopic in this.onvifDeviceEventMap.Inputs)
            {
                foreach (LanlezoEventId lanlezoEventId in HelperMethods.GetLanlezoEventIds(DeviceType.Input))
                {
                    IEnumerable<LanlezoEventTopicPair> lanlezoTopicPairs = this.GetLanlezoEventFromTemplate(
                        onvifTopic.Topics, lanlezoEventId);

                    this.AddLanlezoEventEditorItem(onvifTopic.InputId, lanlezoEventId, lanlezoTopicPairs);
                }
            }
        }

        private void AddLanlezoEventEditorItem(ushort deviceId, LanlezoEventId lanlezoEventId,
            IEnumerable<LanlezoEventTopicPair> lanlezoEventPairs)
        {
            // Zero pairs gives empty ON and OFF items, and one or two pairs are split by condition
            // state. Three or more are only logged and add no items, so write-back falls back to
            // empty items for both states.
            if (lanlezoEventPairs.Any())
            {
                if (lanlezoEventPairs.Count() == 1)
                {
                    // probably old or malformed template created before Conditions were used to distinguish between ON / OFF states
                    LanlezoEventTopicPair lanlezoEventPair = lanlezoEventPairs.First();

                    // Both states are built from the same pair, each keeping only its own
                    // conditions. For example, a pair with only ON conditions fills the ON item,
                    // and the OFF item stays empty.
                    lanlezoEvents.Add(this.CreateLanlezoEventEditorItem(deviceId, lanlezoEventId, lanlezoEventPair, EventState.On));
                    lanlezoEvents.Add(this.CreateLanlezoEventEditorItem(deviceId, lanlezoEventId, lanlezoEventPair, EventState.Off));
                }
                else if (lanlezoEventPairs.Count() == 2)
                {
                    // A pair can produce an item for both states. If both pairs have ON
                    // conditions, two ON items are added, and lookups return the first.
                    foreach (LanlezoEventTopicPair lanlezoEventPair in lanlezoEventPairs)
                    {
                        // does the event have an ON condition?
                        if (lanlezoEventPair.LanlezoEvent.Conditions.Any(c => c.EventState == EventState.On))
                        {
                            this.lanlezoEvents.Add(this.CreateLanlezoEventEditorItem(deviceId, lanlezoEventId, lanlezoEventPair, EventState.On));
                        }

                        // does the event have an OFF condition?
                        if (lanlezoEventPair.LanlezoEvent.Conditions.Any(c => c.EventState == EventState.Off))
                        {
                            this.lanlezoEvents.Add(this.CreateLanlezoEventEditorItem(deviceId, lanlezoEventId, lanlezoEventPair, EventState.Off));
                        }
                    }   
                }
                else
                {
                    logger.Error($"LANLEZO event '{lanlezoEventId}' for device Id '{deviceId}' has invalid entries.");
                }
            }
            else
            {
                // create empty LANLEZO events for both states
                this.lanlezoEvents.Add(this.CreateEmptyLanlezoEventEditorItem(deviceId, lanlezoEventId, EventState.On));
                this.lanlezoEvents.Add(this.CreateEmptyLanlezoEventEditorItem(deviceId, lanlezoEventId, EventState.Off));
            }
        }

        private LanlezoEventEditorItem CreateLanlezoEventEditorItem(ushort deviceId, LanlezoEventId lanlezoEvent,
            LanlezoEventTopicPair lanlezoEventPair, EventState eventState)
        {
            // The item starts empty and is filled only when the pair has conditions for this
            // state.
            LanlezoEventEditorItem lanlezoEventEditor = this.CreateEmptyLanlezoEventEditorItem(
                deviceId, lanlezoEvent, eventState);

            IEnumerable<Condition> conditions = lanlezoEventPair.LanlezoEvent.Conditions.Where(c => c.EventState == eventState);

            // if there's are conditions for this state then copy over sources and conditions
            if (conditions.Any())
            {
                lanlezoEventEditor.TopicName = lanlezoEventPair.OnvifTopic.Name;

                // Sources are gathered from every trigger of the event, and conditions only for
                // this state, both added as Clone() results.
                foreach (Trigger trigger in lanlezoEventPair.LanlezoEvent.Triggers)
                {
                    foreach (Source source in trigger.Sources)
                    {
                        lanlezoEventEditor.Sources.Add(source.Clone());
                    }
                }

                foreach (Condition condition in conditions)
                {
                    lanlezoEventEditor.Conditions.Add(condition.Clone());
                }
            }

            return lanlezoEventEditor;
        }

        private LanlezoEventEditorItem CreateEmptyLanlezoEventEditorItem(ushort deviceId, LanlezoEventId lanlezoEventId, EventState eventState)
        {
            // Only the key fields are set. TopicName, sources and conditions stay at the item's
            // defaults.
            return new LanlezoEventEditorItem
            {
                DeviceId = deviceId,
                LanlezoEventId = lanlezoEventId,
                EventState = eventState
            };
        }

        private IEnumerable<LanlezoEventTopicPair> GetLanlezoEventFromTemplate(IEnumerable<OnvifTopic> topics, LanlezoEventId lanlezoEventId)
        {
            List<LanlezoEventTopicPair> lanlezoEventTopicPairs = new List<LanlezoEventTopicPair>();

            // One pair is produced for each matching event across all topics. For example, an id
            // present in two topics, or twice in one topic, gives two pairs.
            foreach (var onvifTopic in topics)
            {
                foreach (var onvifEvent in onvifTopic.Events.Where(e => e.EventId == lanlezoEventId))
                {
                    lanlezoEventTopicPairs.Add(new LanlezoEventTopicPair { LanlezoEvent = onvifEvent, OnvifTopic = onvifTopic });
                }
            }

            return lanlezoEventTopicPairs;
        }

        /// <summary>
        /// Keeps the topic next to its event so the topic name can be copied into the editor item.
        /// </summary>
        private class LanlezoEventTopicPair
        {
            public OnvifTopic OnvifTopic;
            public LanlezoEvent LanlezoEvent;
        }
    }
}
