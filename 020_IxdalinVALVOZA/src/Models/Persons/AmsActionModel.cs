namespace Ixdalin.VALVOZA.Models.Persons;


using System.ComponentModel.DataAnnotations;

/// <summary>
/// Model used for Person AMS actions.
/// </summary>
public sealed record AmsActionModel
{
    /// <summary>
    /// A token representing the most recent instance of the Person.
    /// </summary>
    public byte[] ConcurrencyToken { get; init; } = [];
}
