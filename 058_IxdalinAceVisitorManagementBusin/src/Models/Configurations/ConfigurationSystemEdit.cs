/*
 * One editable system setting: Key is required under data-annotation validation, and the value,
 * additional value and enabled flag are optional.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;

[DebuggerDisplay("{Key} = {Value}, IsEnabled={IsEnabled}, AdditionalValue={AdditionalValue}")]
public class ConfigurationSystemEdit
{
    [Required]
    public string Key { get; set; }

    public string Value { get; set; }

    public string AdditionalValue { get; set; }

    public bool IsEnabled { get; set; }
}
