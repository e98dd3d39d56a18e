/*
 * Declares a store of persons waiting to be synchronized, keyed by AcePersonId, with add, delete,
 * single lookup and paged listing.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;

namespace Ixdalin.VALVOZA.Domain.Services;

public interface IPersonToSyncService
{
    Task AddAsync(AcePersonId acePersonId, CancellationToken cancellationToken);
    /// <summary>
    /// Deletion reports its outcome as a bool.
    /// </summary>
    Task<bool> DeleteAsync(AcePersonId acePersonId, CancellationToken cancellationToken);
    Task<PersonToSync?> GetAsync(AcePersonId acePersonId, CancellationToken cancellationToken);
    /// <summary>
    /// Paging yields only AcePersonId values, not whole PersonToSync records.
    /// </summary>
    Task<IReadOnlyCollection<AcePersonId>> GetPagedPersons2SyncAsync(int page, int pageSize, CancellationToken cancellationToken);
}
