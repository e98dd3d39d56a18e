namespace Ixdalin.VALVOZA.Common.Models.Persons;

/// <summary>
/// A person as AMS holds it (a credential holder): its AMS id, its name and when it was created and last changed.
/// </summary>
public sealed record AcePersonModel
{
    public string? Id { get; init; }

    public string? FirstName { get; set; }

    public string? LastName { get; set; }

    public DateTimeOffset CreationDate { get; init; }

    public DateTimeOffset? ModificationDate { get; init; }
}
