#nullable disable
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    /// <summary>
    /// Unlike BaseConfigurationSystem, the language sits in its own Language column, capped at 50
    /// characters, and each entry carries an IsEnabled flag.
    /// </summary>
    public abstract class BaseConfigurationSystemText
    {
        /// <summary>
        /// Gets or sets the Group. E.x. "ResetPasswordEmail"
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the Key. E.x. "Subject"
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets value. E.x. {JsonIDs : [foo,bar,bazz ]}
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Text entries can be switched off without being deleted.
        /// </summary>
        public bool IsEnabled { get; set; }

        [MaxLength(50)]
        public string Language { get; set; }
    }

    public class ConfigurationSystemText : BaseConfigurationSystemText
    {
    }

    /// <summary>
    /// The per-person counterpart of ConfigurationSystemText, using the same PersonID rules as
    /// PreviewConfigurationSystem.
    /// </summary>
    public class PreviewConfigurationSystemText : BaseConfigurationSystemText
    {
        /// <summary>
        /// gets or sets PersonID
        /// </summary>
        [Required]
        [MaxLength(120)]
        public string PersonID { get; set; }
    }
}
