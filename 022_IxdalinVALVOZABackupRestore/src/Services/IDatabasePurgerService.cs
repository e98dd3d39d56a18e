/*
 * Internal contract with a single asynchronous, cancellable operation that purges the database.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Services;

internal interface IDatabasePurgerService
{
    Task PurgeDatabaseAsync(CancellationToken cancellationToken);
}
