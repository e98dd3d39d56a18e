using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// A credential holder (person).
    /// </summary>
    public class CredentialHolder
    {
        /// <summary>
        /// Initializes a new instance of the CredentialHolder class.
        /// </summary>
        public CredentialHolder()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CredentialHolder class.
        /// </summary>
        /// <param name="id">Credential holder Id.</param>
        /// <param name="firstName">First name.</param>
        /// <param name="lastName">Last name.</param>
        public CredentialHolder(string id = default(string), string firstName = default(string), string lastName = default(string))
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
        }

        /// <summary>
        /// Gets or sets credential holder Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets first name.
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets last name.
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }
    }
}
