namespace Ixdalin.VALVOZA.Infrastructure.Models;

/// <summary>
/// The License model.
/// </summary>
public sealed record LicenseModel
{
    /// <summary>
    /// Gets a value indicating whether the application has license.
    /// </summary>
    public bool HasLicense { get; init; }

    /// <summary>
    /// Gets the number of maximum devices.
    /// </summary>
    public int NumberOfDevices { get; init; }

    /// <summary>
    /// Gets the number of maximum users.
    /// </summary>
    public int NumberOfUsers { get; init; }
}
