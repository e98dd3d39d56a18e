using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control event type.
    /// </summary>
    public class EventType
    {
        /// <summary>
        /// Initializes a new instance of the EventType class.
        /// </summary>
        public EventType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EventType class.
        /// </summary>
        /// <param name="id">Event type Id.</param>
        /// <param name="name">Event type name.</param>
        /// <param name="description">Event type description.</param>
        /// <param name="categories">Event categories, e.g. EventCategories.AccessDenied.</param>
        public EventType(string id = default(string), string name = default(string), string description = default(string), IList<string> categories = default(IList<string>))
        {
            Id = id;
            Name = name;
            Description = description;
            Categories = categories;
        }

        /// <summary>
        /// Gets or sets event type Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets event type name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets event type description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets event categories, e.g. EventCategories.AccessDenied.
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public IList<string> Categories { get; set; }
    }
}
