using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control device type.
    /// </summary>
    public class DeviceType
    {
        /// <summary>
        /// Initializes a new instance of the DeviceType class.
        /// </summary>
        public DeviceType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DeviceType class.
        /// </summary>
        /// <param name="id">Device type Id.</param>
        /// <param name="name">Device type name.</param>
        /// <param name="description">Device type description.</param>
        /// <param name="deviceFamily">Device family, e.g. DeviceFamilies.Door.</param>
        /// <param name="eventTypeIds">Ids of the event types a device of this type raises.</param>
        /// <param name="stateTypeIds">Ids of the state types a device of this type has.</param>
        /// <param name="commandTypeIds">Ids of the command types a device of this type executes.</param>
        public DeviceType(string id = default(string), string name = default(string), string description = default(string), string deviceFamily = default(string), IList<string> eventTypeIds = default(IList<string>), IList<string> stateTypeIds = default(IList<string>), IList<string> commandTypeIds = default(IList<string>))
        {
            Id = id;
            Name = name;
            Description = description;
            DeviceFamily = deviceFamily;
            EventTypeIds = eventTypeIds;
            StateTypeIds = stateTypeIds;
            CommandTypeIds = commandTypeIds;
        }

        /// <summary>
        /// Gets or sets device type Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets device type name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets device type description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets device family, e.g. DeviceFamilies.Door.
        /// </summary>
        [JsonProperty(PropertyName = "deviceFamily")]
        public string DeviceFamily { get; set; }

        /// <summary>
        /// Gets or sets ids of the event types a device of this type raises.
        /// </summary>
        [JsonProperty(PropertyName = "eventTypeIds")]
        public IList<string> EventTypeIds { get; set; }

        /// <summary>
        /// Gets or sets ids of the state types a device of this type has.
        /// </summary>
        [JsonProperty(PropertyName = "stateTypeIds")]
        public IList<string> StateTypeIds { get; set; }

        /// <summary>
        /// Gets or sets ids of the command types a device of this type executes.
        /// </summary>
        [JsonProperty(PropertyName = "commandTypeIds")]
        public IList<string> CommandTypeIds { get; set; }
    }
}
