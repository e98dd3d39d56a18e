namespace Ixdalin.VALVOZA.Models.SmartKeyProfiles;

/// <summary>
/// A smart key profile as the API returns it.
/// </summary>
public sealed record SmartKeyProfileModel
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}

/// <summary>
/// One page of smart key profiles; NextCursor is null on the last page.
/// </summary>
public sealed record SmartKeyProfileListModel
{
    public List<SmartKeyProfileModel> SmartKeyProfiles { get; init; } = [];

    public string? NextCursor { get; init; }
}
