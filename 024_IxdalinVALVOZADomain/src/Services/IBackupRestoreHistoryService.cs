/*
 * Declares the service over backup and restore history: paged reads with a total count, creating
 * entries, and acknowledging one entry or all of them.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services;

public interface IBackupRestoreHistoryService : IDomainService
{
	Task<IReadOnlyList<BackupRestoreHistory>> GetAsync(int entriesToSkip, int maxEntries, CancellationToken cancellationToken);

	/// <summary>
	/// Takes the same arguments as the BackupRestoreHistory constructor, with the same null
	/// defaults, plus a cancellation token.
	/// </summary>
	Task CreateAsync(DateTimeOffset historyTime, BackupRestoreAction action, string? username = null, string? errorLocalizationKey = null, string? errorMessage = null, DateTimeOffset? backupDate = null, CancellationToken cancellationToken = default);

	Task<int> GetTotalNumberOfRecordsAsync(CancellationToken cancellationToken);

	/// <summary>
	/// A single acknowledgement needs a concurrency token; AcknowledgeAllAsync takes none.
	/// </summary>
	Task AcknowledgeAsync(Guid backupHistoryId, byte[] concurrencyToken, CancellationToken cancellationToken);

	Task AcknowledgeAllAsync(CancellationToken cancellationToken);

	/// <summary>
	/// Synchronous, with no cancellation token.
	/// </summary>
	int NumberOfUnacknowledged();
}
