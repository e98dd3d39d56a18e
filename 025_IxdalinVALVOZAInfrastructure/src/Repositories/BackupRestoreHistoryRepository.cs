/*
 * Stores backup and restore history entries and reads them back newest first, in pages. Adds and
 * updates only change the context's tracking, and nothing is written until the caller saves
 * through UnitOfWork. Each add batch, and each update batch that holds an acknowledged entry,
 * raises one unacknowledged-count domain event. The event is attached to the batch's first entity.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class BackupRestoreHistoryRepository : IBackupRestoreHistoryRepository
{
    private readonly VALVOZAContext _context;

    public BackupRestoreHistoryRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IUnitOfWork UnitOfWork => _context;

    public IQueryable<BackupRestoreHistory> AllBackupRestoreHistory => _context.BackupRestoreHistories;

    public Task AddAsync(BackupRestoreHistory history, CancellationToken cancellationToken)
    {
        return AddManyAsync(new List<BackupRestoreHistory> { history }, cancellationToken);
    }

    /// <summary>
    /// An empty batch raises no event. The event is raised once per batch, not once per entry.
    /// </summary>
    public Task AddManyAsync(IEnumerable<BackupRestoreHistory> histories, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(histories);

        if (histories.Any())
        {
            histories.First().AddDomainEvent(new BackupRestoreHistoryUnacknowledgedCountDomainEvent());
        }

        return _context.BackupRestoreHistories.AddRangeAsync(histories, cancellationToken);
    }

    /// <summary>
    /// Newest entries come first. For example, entriesToSkip 20 and maxEntries 10 return entries 21
    /// to 30. The results are not tracked, so changing them and saving does nothing unless they are
    /// passed to Update.
    /// </summary>
    public async Task<IReadOnlyList<BackupRestoreHistory>> GetHistoryAsync(int entriesToSkip, int maxEntries, CancellationToken cancellationToken)
    {
        return (await _context.BackupRestoreHistories
                              .AsNoTracking()
                              .OrderByDescending(x => x.HistoryTime)
                              .Skip(entriesToSkip)
                              .Take(maxEntries)
                              .ToListAsync(cancellationToken)).AsReadOnly();
    }

    public Task<int> GetTotalNumberOfRecordsAsync(CancellationToken cancellationToken)
    {
        return _context.BackupRestoreHistories.AsNoTracking().CountAsync(cancellationToken);
    }

    /// <summary>
    /// Passing a null rowVersion keeps the entry's own RowVersion as the original value.
    /// </summary>
    public void Update(BackupRestoreHistory history, byte[]? rowVersion)
    {
        UpdateMany(new List<BackupRestoreHistory> { history }, rowVersion);
    }

    /// <summary>
    /// A non-null rowVersion is used as the original version for every entry in the batch. Entries
    /// that are not acknowledged raise no event.
    /// </summary>
    public void UpdateMany(IEnumerable<BackupRestoreHistory> histories, byte[]? rowVersion = null)
    {
        ArgumentNullException.ThrowIfNull(histories);

        if (histories.Any(x => x.Acknowledged))
        {
            histories.First().AddDomainEvent(new BackupRestoreHistoryUnacknowledgedCountDomainEvent());
        }

        foreach (var history in histories)
        {
            ArgumentNullException.ThrowIfNull(history, nameof(history));

            // Attaches the entry without loading it and marks it wholly modified, so all its
            // columns are written on save.
            _context.Entry(history).State = EntityState.Modified;
            // Overwrites the original RowVersion that EF Core compares against on save. A
            // concurrency check then tests the caller's version rather than the one loaded.
            _context.Entry(history).OriginalValues[nameof(history.RowVersion)] = rowVersion ?? history.RowVersion;
        }
    }
}
