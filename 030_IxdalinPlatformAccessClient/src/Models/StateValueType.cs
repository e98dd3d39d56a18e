using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// A value of an Access Control state type.
    /// </summary>
    public class StateValueType
    {
        /// <summary>
        /// Initializes a new instance of the StateValueType class.
        /// </summary>
        public StateValueType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the StateValueType class.
        /// </summary>
        /// <param name="id">State value type Id.</param>
        /// <param name="name">State value type name.</param>
        /// <param name="description">State value type description.</param>
        /// <param name="categories">State value categories, e.g. StateValueTypeCategories.DoorStateOpen.</param>
        public StateValueType(string id = default(string), string name = default(string), string description = default(string), IList<string> categories = default(IList<string>))
        {
            Id = id;
            Name = name;
            Description = description;
            Categories = categories;
        }

        /// <summary>
        /// Gets or sets state value type Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets state value type name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets state value type description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets state value categories, e.g. StateValueTypeCategories.DoorStateOpen.
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public IList<string> Categories { get; set; }
    }
}
