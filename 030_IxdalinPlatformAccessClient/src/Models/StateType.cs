using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control state type.
    /// </summary>
    public class StateType
    {
        /// <summary>
        /// Initializes a new instance of the StateType class.
        /// </summary>
        public StateType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the StateType class.
        /// </summary>
        /// <param name="id">State type Id.</param>
        /// <param name="name">State type name.</param>
        /// <param name="description">State type description.</param>
        /// <param name="categories">State categories.</param>
        /// <param name="stateValueTypes">The values a state of this type takes.</param>
        public StateType(string id = default(string), string name = default(string), string description = default(string), IList<string> categories = default(IList<string>), IList<StateValueType> stateValueTypes = default(IList<StateValueType>))
        {
            Id = id;
            Name = name;
            Description = description;
            Categories = categories;
            StateValueTypes = stateValueTypes;
        }

        /// <summary>
        /// Gets or sets state type Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets state type name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets state type description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets state categories.
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public IList<string> Categories { get; set; }

        /// <summary>
        /// Gets or sets the values a state of this type takes.
        /// </summary>
        [JsonProperty(PropertyName = "stateValueTypes")]
        public IList<StateValueType> StateValueTypes { get; set; }
    }
}
