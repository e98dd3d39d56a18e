using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// An Access Command Context.
    /// </summary>
    public class CommandContext
    {
        /// <summary>
        /// Initializes a new instance of the CommandContext class.
        /// </summary>
        public CommandContext()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandContext class.
        /// </summary>
        /// <param name="deviceId">Device Id.</param>
        /// <param name="commandTypeId">Command type Id.</param>

        public CommandContext(string deviceId, string commandTypeId)
        {
            // Arguments are stored without checks; a missing value is caught only when Validate is
            // called.
            DeviceId = deviceId;
            CommandTypeId = commandTypeId;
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
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // DeviceId is checked before CommandTypeId, and the method throws on the first null.
            // With both missing, only DeviceId is reported. Empty strings are accepted.
            if (DeviceId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "DeviceId");
            }
            if (CommandTypeId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "CommandTypeId");
            }
        }
    }
}
