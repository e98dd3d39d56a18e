/*
 * Selects synchronization states to match; each set flag includes its state, and all false
 * disables filtering.
 */
namespace Ixdalin.VALVOZA.Application.Devices.Queries;

public sealed record SynchronizationStateFilter
{
    public bool InProgress { get; init; }

    public bool Success { get; init; }

    public bool Error { get; init; }

    public bool Pending { get; init; }
}
