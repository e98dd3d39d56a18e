namespace Ixdalin.VALVOZA.Models.Persons;

using System.ComponentModel.DataAnnotations;
/// <summary>
/// FreeUserIdModel.
/// </summary>
/// <seealso cref="IEquatable{FreeUserIdModel}" />
public sealed record FreeUserIdModel
{
    /// <summary>
    /// Gets the user identifier.
    /// </summary>
    /// <value>
    /// The user identifier.
    /// </value>
    [MinLength(3), MaxLength(3)]
    public string UserId { get; init; } = string.Empty;
}
