namespace Ixdalin.VALVOZA.BackupRestore.Services;

/// <summary>
/// Runs an action once when disposed (the handle returned by the backup/restore lock).
/// </summary>
internal sealed class Disposable(Action onDispose) : IDisposable, IAsyncDisposable
{
    private Action? _onDispose = onDispose ?? throw new ArgumentNullException(nameof(onDispose));

    public void Dispose() => Interlocked.Exchange(ref _onDispose, null)?.Invoke();

    public ValueTask DisposeAsync()
    {
        Dispose();
        return ValueTask.CompletedTask;
    }
}
