using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Control credential (card).
    /// </summary>
    public class AcsCredential
    {
        /// <summary>
        /// Initializes a new instance of the AcsCredential class.
        /// </summary>
        public AcsCredential()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AcsCredential class.
        /// </summary>
        /// <param name="id">Credential Id.</param>
        /// <param name="credentialNo">Credential number.</param>
        /// <param name="credentialHolderId">Id of the credential holder the credential is issued to.</param>
        public AcsCredential(string id = default(string), string credentialNo = default(string), string credentialHolderId = default(string))
        {
            Id = id;
            CredentialNo = credentialNo;
            CredentialHolderId = credentialHolderId;
        }

        /// <summary>
        /// Gets or sets credential Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets credential number.
        /// </summary>
        [JsonProperty(PropertyName = "credentialNo")]
        public string CredentialNo { get; set; }

        /// <summary>
        /// Gets or sets id of the credential holder the credential is issued to.
        /// </summary>
        [JsonProperty(PropertyName = "credentialHolderId")]
        public string CredentialHolderId { get; set; }
    }
}
