using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.Models.Persons;

/// <summary>
/// A partial person class for person synchronization
/// </summary>
internal sealed record PersonToSyncModel
{
    /// <summary>ACE person ID</summary>
    [MinLength(16)]
    [MaxLength(16)]
    public string ACEPersonId { get; init; } = string.Empty;
}
