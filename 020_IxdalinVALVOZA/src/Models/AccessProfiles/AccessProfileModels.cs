namespace Ixdalin.VALVOZA.Models.AccessProfiles;

/// <summary>
/// An access profile as the API returns it.
/// </summary>
public sealed record AccessProfileModel
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;
}

/// <summary>
/// One page of access profiles; NextCursor is null on the last page.
/// </summary>
public sealed record AccessProfileListModel
{
    public List<AccessProfileModel> AccessProfiles { get; init; } = [];

    public string? NextCursor { get; init; }
}
