namespace Ixdalin.VALVOZA.Infrastructure.Services;

public interface IRestoreMode
{
    /// <summary>
    /// None of the concurrency access control blocks must be triggered during the restore
    /// </summary>
    public bool RestoreIsRunning { get; }

    /// <summary>
    /// Cancels the running restore, separately from any caller's own token.
    /// </summary>
    public CancellationToken RestoreCancellationToken { get; }
}
