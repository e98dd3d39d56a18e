using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// System defaults for individual visitor group (cluster)
/// </summary>
[System.Diagnostics.DebuggerDisplay("{Key} = {Value}, Group={Group}, AdditionalValue={AdditionalValue}")]
public abstract class BaseConfigurationSystem
{
    /// <summary>
    /// Default values
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string Group { get; set; }

    /// <summary>
    /// Default values
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string Key { get; set; }

    /// <summary>
    /// Default values
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Default values
    /// </summary>
    public string AdditionalValue { get; set; }
}

/// <summary>
/// VMContext keys this entity by Group and Key, so each pair holds exactly one value.
/// </summary>
public class ConfigurationSystem : BaseConfigurationSystem { }

/// <summary>
/// VMContext keys this entity by Group, Key and PersonID, so each person keeps a separate preview
/// copy of a setting.
/// </summary>
public class PreviewConfigurationSystem : BaseConfigurationSystem
{
    /// <summary>
    /// Person ID for Preview mode
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string PersonID { get; set; }
}
