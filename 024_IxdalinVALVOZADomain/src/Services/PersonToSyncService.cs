using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services;

/// <summary>
/// The AMS persons that are synchronized with VALVOZA; each AMS person is listed once.
/// </summary>
internal sealed class PersonToSyncService(IPersonToSyncRepository repository) : IPersonToSyncService
{
    private readonly IPersonToSyncRepository _repository = repository ?? throw new ArgumentNullException(nameof(repository));

    public async Task AddAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        if (await _repository.GetByAceIdAsync(acePersonId, cancellationToken) is not null)
        {
            return;
        }

        await _repository.AddAsync(new PersonToSync(acePersonId), cancellationToken);
        await PersistChangesAsync(cancellationToken);
    }

    /// <summary>
    /// Returns false when the person was not listed.
    /// </summary>
    public async Task<bool> DeleteAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
    {
        var personToSync = await _repository.GetByAceIdAsync(acePersonId, cancellationToken);

        if (personToSync is null)
        {
            return false;
        }

        await _repository.DeleteAsync(personToSync, cancellationToken);
        await PersistChangesAsync(cancellationToken);

        return true;
    }

    public Task<PersonToSync?> GetAsync(AcePersonId acePersonId, CancellationToken cancellationToken)
        => _repository.GetByAceIdAsync(acePersonId, cancellationToken);

    /// <summary>
    /// Pages start at 0 and are ordered by the AMS person id.
    /// </summary>
    public async Task<IReadOnlyCollection<AcePersonId>> GetPagedPersons2SyncAsync(int page, int pageSize, CancellationToken cancellationToken)
    {
        var ids = await _repository.AllPersons2Sync
            .AsNoTracking()
            .OrderBy(x => x.ACEPersonId)
            .Skip(page * pageSize)
            .Take(pageSize)
            .Select(x => x.ACEPersonId)
            .ToListAsync(cancellationToken);

        return ids.Select(x => new AcePersonId(x)).ToList();
    }

    private async Task PersistChangesAsync(CancellationToken cancellationToken)
    {
        var response = await _repository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

        if (!response.Successful)
        {
            throw response.Error?.Exception ?? new DatabaseException();
        }
    }
}
