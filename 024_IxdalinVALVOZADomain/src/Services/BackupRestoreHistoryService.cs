/*
 * Creates backup and restore history entries and lets callers page through them, count them and
 * acknowledge them. Writes go through the repository and then PersistChangesAsync, which saves
 * through the unit of work and throws when the save is unsuccessful. Reads either pass straight to
 * the repository or query AllBackupRestoreHistory without change tracking.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreHistory;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services
{
    internal sealed class BackupRestoreHistoryService : IBackupRestoreHistoryService, IDomainService
    {
        private readonly IBackupRestoreHistoryRepository _backupRestoreHistoryRepository;

        public BackupRestoreHistoryService(IBackupRestoreHistoryRepository backupRestoreHistoryRepository)
        {
            _backupRestoreHistoryRepository = backupRestoreHistoryRepository ?? throw new ArgumentNullException(nameof(backupRestoreHistoryRepository));
        }

        public async Task CreateAsync(
            DateTimeOffset historyTime,
            BackupRestoreAction action,
            string? username = null,
            string? errorLocalizationKey = null,
            string? errorMessage = null,
            DateTimeOffset? backupDate = null,
            CancellationToken cancellationToken = default)
        {
            // Every call saves immediately, so each history entry is committed in its own save.
            var historyRecord = new BackupRestoreHistory(historyTime, action, username, errorLocalizationKey, errorMessage, backupDate);
            await _backupRestoreHistoryRepository.AddAsync(historyRecord, cancellationToken);

            await PersistChangesAsync(cancellationToken);
        }

        public Task<IReadOnlyList<BackupRestoreHistory>> GetAsync(int entriesToSkip, int maxEntries, CancellationToken cancellationToken)
        {
            return _backupRestoreHistoryRepository.GetHistoryAsync(entriesToSkip, maxEntries, cancellationToken);
        }

        public Task<int> GetTotalNumberOfRecordsAsync(CancellationToken cancellationToken)
        {
            return _backupRestoreHistoryRepository.GetTotalNumberOfRecordsAsync(cancellationToken);
        }

        public async Task AcknowledgeAsync(Guid backupHistoryId, byte[] concurrencyToken, CancellationToken cancellationToken)
        {
            // The entity is loaded without tracking, so the acknowledgement below reaches the
            // database only because Update attaches it together with the caller's concurrency
            // token.
            var backupRestoreHistory = await _backupRestoreHistoryRepository.AllBackupRestoreHistory
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == backupHistoryId, cancellationToken);

            if (backupRestoreHistory is null)
            {
                throw new BackupRestoreHistoryNotFoundException("The backup/restore history was not found.");
            }

            backupRestoreHistory.Acknowledge();

            _backupRestoreHistoryRepository.Update(backupRestoreHistory, concurrencyToken);

            await PersistChangesAsync(cancellationToken);
        }

        public async Task AcknowledgeAllAsync(CancellationToken cancellationToken)
        {
            // Loads every unacknowledged record in one query; an empty result throws instead of
            // doing nothing.
            var unacknowledgedRecords = await _backupRestoreHistoryRepository.AllBackupRestoreHistory
                .AsNoTracking()
                .Where(x => !x.Acknowledged)
                .ToListAsync(cancellationToken);

            if (unacknowledgedRecords.Count == 0)
            {
                throw new BackupRestoreHistoryUnacknowledgedNotFoundException("No backup/restore histories were found to acknowledge.");
            }

            unacknowledgedRecords.ForEach(x => x.Acknowledge());

            // The bulk update passes a null token, so these records are written without a
            // caller-supplied concurrency token.
            _backupRestoreHistoryRepository.UpdateMany(unacknowledgedRecords, null);

            await PersistChangesAsync(cancellationToken);
        }

        public int NumberOfUnacknowledged()
        {
            // Runs synchronously and counts rows on the untracked query.
            return _backupRestoreHistoryRepository.AllBackupRestoreHistory.AsNoTracking().Count(x => !x.Acknowledged);
        }

        /// <summary>
        /// Shared by all write methods: it throws the exception carried in the save response, or a
        /// generic DatabaseException when the response carries none.
        /// </summary>
        private async Task PersistChangesAsync(CancellationToken cancellationToken)
        {
            var response = await _backupRestoreHistoryRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            if (!response.Successful)
            {
                throw response.Error?.Exception ?? new DatabaseException();
            }
        }
    }
}
