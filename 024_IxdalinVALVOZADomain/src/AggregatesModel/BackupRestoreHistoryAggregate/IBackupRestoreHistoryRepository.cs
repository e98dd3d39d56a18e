/*
 * Declares storage for backup and restore history: adding entries, reading them page by page with
 * a total count, and updating them under a row version.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate
{
    public interface IBackupRestoreHistoryRepository : IRepository
    {
	    IQueryable<BackupRestoreHistory> AllBackupRestoreHistory { get; }

	    Task AddAsync(BackupRestoreHistory history, CancellationToken cancellationToken);

	    Task AddManyAsync(IEnumerable<BackupRestoreHistory> histories, CancellationToken cancellationToken);

	    /// <summary>
	    /// Paging is driven by the caller; for example, skip 20 with maxEntries 10 asks for the
	    /// third page of ten.
	    /// </summary>
	    Task<IReadOnlyList<BackupRestoreHistory>> GetHistoryAsync(int entriesToSkip, int maxEntries, CancellationToken cancellationToken);

	    Task<int> GetTotalNumberOfRecordsAsync(CancellationToken cancellationToken);

	    void Update(BackupRestoreHistory history, byte[] rowVersion);

	    /// <summary>
	    /// Unlike Update, the row version here is optional and defaults to null, and one value
	    /// covers the whole collection.
	    /// </summary>
	    void UpdateMany(IEnumerable<BackupRestoreHistory> histories, byte[]? rowVersion = null);
	}
}
