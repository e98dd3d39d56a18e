/*
 * Declares the unit of work: saving tracked changes with a DomainResponse result, and running
 * delegates either as a restore or inside a transaction. It is IDisposable.
 */
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Domain.SeedWork
{
	public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// The default token, new(), can never be cancelled.
        /// </summary>
        Task<DomainResponse> SaveEntitiesAsync(CancellationToken cancellationToken = new());

        Task ExecuteRestoreAsync(Func<Task> func, CancellationToken cancellationToken = new());

        /// <summary>
        /// Returns whatever the supplied function produces, typed as T.
        /// </summary>
        Task<T> ExecuteQueriesInTransactionAsync<T>(Func<Task<T>> func, CancellationToken cancellationToken = new());
    }
}
