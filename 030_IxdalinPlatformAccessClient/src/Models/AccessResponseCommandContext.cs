using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Response command Context object.
    /// </summary>
    public class AccessResponseCommandContext
    {
        /// <summary>
        /// Initializes a new instance of the AccessResponseCommandContext class.
        /// </summary>
        public AccessResponseCommandContext()
        {
        }

        /// <summary>
        /// Initializes a new instance of the AccessResponseCommandContext class.
        /// </summary>
        /// <param name="deviceId">DeviceId.</param>
        /// <param name="commandTypeId">CommandTypeId.</param>
        /// <param name="credentialId">CredentialId.</param>
        public AccessResponseCommandContext(string deviceId, string commandTypeId, string credentialId)
        {
            // Arguments are stored without checks, so nulls pass here and are rejected only when
            // Validate runs.
            DeviceId = deviceId;
            CommandTypeId = commandTypeId;
            CredentialId = credentialId;
        }

        /// <summary>
        /// Gets or sets deviceId.
        /// </summary>
        [JsonProperty(PropertyName = "deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets commandTypeId.
        /// </summary>
        [JsonProperty(PropertyName = "commandTypeId")]
        public string CommandTypeId { get; set; }

        /// <summary>
        /// Gets or sets credentialId.
        /// </summary>
        [JsonProperty(PropertyName = "credentialId")]
        public string CredentialId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Checks run in this order and stop at the first null, so the exception names one
            // property even if several are missing. Empty strings pass all three checks.
            if (DeviceId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DeviceId");
            }
            if (CommandTypeId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "CommandTypeId");
            }

            // CredentialId is the only field this class requires beyond those CommandContext
            // requires.
            if (CredentialId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "CredentialId");
            }
        }
    }
}
