using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// The photo of a credential holder.
    /// </summary>
    public class CredentialHolderPhoto
    {
        /// <summary>
        /// Initializes a new instance of the CredentialHolderPhoto class.
        /// </summary>
        public CredentialHolderPhoto()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CredentialHolderPhoto class.
        /// </summary>
        /// <param name="credentialHolderId">Credential holder Id.</param>
        /// <param name="image">Image data (JPEG or PNG), base64 in JSON.</param>
        public CredentialHolderPhoto(string credentialHolderId = default(string), byte[] image = default(byte[]))
        {
            CredentialHolderId = credentialHolderId;
            Image = image;
        }

        /// <summary>
        /// Gets or sets credential holder Id.
        /// </summary>
        [JsonProperty(PropertyName = "credentialHolderId")]
        public string CredentialHolderId { get; set; }

        /// <summary>
        /// Gets or sets image data (JPEG or PNG), base64 in JSON.
        /// </summary>
        [JsonProperty(PropertyName = "image")]
        public byte[] Image { get; set; }
    }
}
