using System.ComponentModel.DataAnnotations;

namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// VMContext adds Language to the key of both derived types, so a Group and Key pair holds one text
/// per language. Preview rows are further split by PersonID. Key columns cannot be null, so
/// Language must be set.
/// </summary>
public abstract class BaseConfigurationSystemText
{
    /// <summary>
    /// Default texts
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string Group { get; set; }

    /// <summary>
    /// Default texts
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string Key { get; set; }

    /// <summary>
    /// Default texts
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Flag to determine whether the record is enable
    /// </summary>
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Name of the language
    /// </summary>
    [MaxLength(50)]
    public string Language { get; set; }
}

/// <summary>
/// System defaults for individual visitor group (cluster) containing texts
/// </summary>
public class ConfigurationSystemText : BaseConfigurationSystemText { }

/// <summary>
/// System defaults for individual visitor group (cluster) containing texts - for preview
/// </summary>
public class PreviewConfigurationSystemText : BaseConfigurationSystemText
{
    /// <summary>
    /// Person ID for Preview mode
    /// </summary>
    [Required]
    [MaxLength(120)]
    public string PersonID { get; set; }
}
