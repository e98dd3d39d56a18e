namespace Ixdalin.VALVOZA.Common.Models.Persons;

/// <summary>
/// A person as AMS holds it (a credential holder): its AMS id and its name.
/// </summary>
public sealed record AcePersonModel
{
    public string? Id { get; init; }

    public string? FirstName { get; init; }

    public string? LastName { get; init; }
}
