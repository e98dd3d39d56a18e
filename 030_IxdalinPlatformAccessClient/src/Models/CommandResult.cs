using Newtonsoft.Json;

namespace Ixdalin.Platform.Access.Client.Models
{
    /// <summary>
    /// The result of a device command.
    /// </summary>
    public class CommandResult
    {
        /// <summary>
        /// Initializes a new instance of the CommandResult class.
        /// </summary>
        public CommandResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CommandResult class.
        /// </summary>
        /// <param name="success">True if the device executed the command.</param>
        /// <param name="error">Why the command failed; null on success.</param>
        public CommandResult(bool success = default(bool), CommandError error = default(CommandError))
        {
            Success = success;
            Error = error;
        }

        /// <summary>
        /// Gets or sets true if the device executed the command.
        /// </summary>
        [JsonProperty(PropertyName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets why the command failed; null on success.
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public CommandError Error { get; set; }
    }
}
