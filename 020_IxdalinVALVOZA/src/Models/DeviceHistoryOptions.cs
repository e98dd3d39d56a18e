namespace Ixdalin.VALVOZA.Models;

using Microsoft.Extensions.Configuration;

/// <summary>
/// Options for device history cleanup settings.
/// </summary>
internal sealed record DeviceHistoryOptions
{
    /// <summary>
    /// Gets or sets number of days to retain device tamper and connection history.
    /// </summary>
    public uint HistoryRetainInDays { get; set; }

    /// <summary>
    /// Gets or sets maximum number of history events to remove at once to improve database performance.
    /// </summary>
    public uint BulkDeleteSize { get; set; }

    /// <summary>
    /// Minutes between two runs of the device history cleanup.
    /// </summary>
    public uint ExpireIntervalInMinutes { get; set; }
}
