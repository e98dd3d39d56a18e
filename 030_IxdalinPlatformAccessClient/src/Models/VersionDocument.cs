using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// The version of the Access Control API.
    /// </summary>
    public class VersionDocument
    {
        /// <summary>
        /// Initializes a new instance of the VersionDocument class.
        /// </summary>
        public VersionDocument()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VersionDocument class.
        /// </summary>
        /// <param name="version">API version.</param>
        public VersionDocument(string version = default(string))
        {
            Version = version;
        }

        /// <summary>
        /// Gets or sets aPI version.
        /// </summary>
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }
    }
}
