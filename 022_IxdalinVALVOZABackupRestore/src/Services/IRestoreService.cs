/*
 * Public contract that restores from a backup stream, given a password and a cancellation token.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Services;

public interface IRestoreService
{
    Task RestoreAsync(string password, Stream backup, CancellationToken cancellationToken);
}
