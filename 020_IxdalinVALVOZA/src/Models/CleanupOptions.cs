namespace Ixdalin.VALVOZA.Models;

/// <summary>
/// Settings of the cleanup background service (section CleanupOptions).
/// </summary>
internal sealed record CleanupOptions
{
    /// <summary>
    /// Minutes between two cleanup runs.
    /// </summary>
    public uint ExpireIntervalInMinutes { get; set; }
}
