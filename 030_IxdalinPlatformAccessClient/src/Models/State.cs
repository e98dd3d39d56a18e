using System;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// The state of an Access Control device.
    /// </summary>
    public class State
    {
        /// <summary>
        /// Initializes a new instance of the State class.
        /// </summary>
        public State()
        {
        }

        /// <summary>
        /// Initializes a new instance of the State class.
        /// </summary>
        /// <param name="sourceId">Id of the device the state belongs to.</param>
        /// <param name="typeId">State type Id.</param>
        /// <param name="value">Id of the state value type the state has.</param>
        /// <param name="lastUpdated">Date and time of the last change.</param>
        public State(string sourceId = default(string), string typeId = default(string), string value = default(string), DateTimeOffset? lastUpdated = default(DateTimeOffset?))
        {
            SourceId = sourceId;
            TypeId = typeId;
            Value = value;
            LastUpdated = lastUpdated;
        }

        /// <summary>
        /// Gets or sets id of the device the state belongs to.
        /// </summary>
        [JsonProperty(PropertyName = "sourceId")]
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets state type Id.
        /// </summary>
        [JsonProperty(PropertyName = "typeId")]
        public string TypeId { get; set; }

        /// <summary>
        /// Gets or sets id of the state value type the state has.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets date and time of the last change.
        /// </summary>
        [JsonProperty(PropertyName = "lastUpdated")]
        public DateTimeOffset? LastUpdated { get; set; }
    }
}
