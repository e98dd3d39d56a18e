#nullable disable
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    /// <summary>
    /// Group and Key are both required and limited to 120 characters, which matches their database
    /// column limits.
    /// </summary>
    public abstract class BaseConfigurationSystem
    {
        /// <summary>
        /// Gets or sets the Group. E.x. "BornUrl"
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the Key. E.x. "BornUrl"
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets value. E.x. "1.1.1.1"
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets AdditionalValue. E.x. Language "en-US", "ru-RU", etc.
        /// </summary>
        public string AdditionalValue { get; set; }
    }

    /// <summary>
    /// Has no members of its own, so it exists only to give the shared shape its own entity type.
    /// </summary>
    public class ConfigurationSystem : BaseConfigurationSystem
    {
    }

    /// <summary>
    /// Holds the same values as ConfigurationSystem but scoped to one person through PersonID,
    /// which is also required and capped at 120 characters.
    /// </summary>
    public class PreviewConfigurationSystem : BaseConfigurationSystem
    {
        /// <summary>
        /// gets or sets PersonID
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string PersonID { get; set; }
    }
}
