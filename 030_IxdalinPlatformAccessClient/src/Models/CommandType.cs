using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control command type.
    /// </summary>
    public class CommandType
    {
        /// <summary>
        /// Initializes a new instance of the CommandType class.
        /// </summary>
        public CommandType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandType class.
        /// </summary>
        /// <param name="id">Command type Id.</param>
        /// <param name="name">Command type name.</param>
        /// <param name="description">Command type description.</param>
        /// <param name="categories">Command categories.</param>
        public CommandType(string id = default(string), string name = default(string), string description = default(string), IList<string> categories = default(IList<string>))
        {
            Id = id;
            Name = name;
            Description = description;
            Categories = categories;
        }

        /// <summary>
        /// Gets or sets command type Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets command type name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets command type description.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets command categories.
        /// </summary>
        [JsonProperty(PropertyName = "categories")]
        public IList<string> Categories { get; set; }
    }
}
