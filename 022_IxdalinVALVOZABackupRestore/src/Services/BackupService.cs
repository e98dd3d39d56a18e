/*
 * Builds backup files from the data provider's current data, then stores, returns or prunes them
 * through the backup store. An automatic backup is made only when the newest automatic backup is
 * older than the configured interval, and it is saved with the configured password. On-demand
 * backups use the caller's password and either go to the store or come back as bytes from the
 * interpreter. Retention deletes each stored backup older than the configured window one by one,
 * collecting failures instead of stopping. Reads, listing and single deletes pass straight through
 * to the store.
 */
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Operations;
using Ixdalin.VALVOZA.BackupRestore.Providers;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

#pragma warning disable CS9113

internal sealed class BackupService(
        ILogger<BackupService> logger,
        IBackupDataProvider backupDataProvider,
        IBackupRestoreConfigurationService backupRestoreConfigurationService,
        IDateTimeProvider dateTimeProvider,
        IBackupStore store,
        IBackupFileInterpreter interpreter,
        IMediator mediator) : IBackupService
{
    /// <summary>
    /// Header version used when the collected backup data carries no version of its own.
    /// </summary>
    private const string _defaultBackupVersion = "1.5.0";
    /// <summary>
    /// The primary-constructor arguments are null-checked as the fields initialise, so construction
    /// fails on any missing dependency.
    /// </summary>
    private readonly ILogger<BackupService> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IBackupDataProvider _backupDataProvider = backupDataProvider ?? throw new ArgumentNullException(nameof(backupDataProvider));
    private readonly IBackupRestoreConfigurationService _backupRestoreConfigurationService = backupRestoreConfigurationService ?? throw new ArgumentNullException(nameof(backupRestoreConfigurationService));
    private readonly IDateTimeProvider _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
    private readonly IBackupStore _store = store ?? throw new ArgumentNullException(nameof(store));
    private readonly IBackupFileInterpreter _interpreter = interpreter ?? throw new ArgumentNullException(nameof(interpreter));
    private readonly IMediator _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    public Task<ImmutableArray<byte>> GetBackupAsync(string backupName, CancellationToken cancellationToken)
        => _store.GetBackupAsync(backupName, cancellationToken);

    public Task DeleteBackupAsync(string backupName, CancellationToken cancellationToken)
        => _store.DeleteBackupAsync(backupName, cancellationToken);

    public Task<IReadOnlyList<BackupInformation>> GetBackupsAsync(CancellationToken cancellationToken)
        => _store.GetBackupsAsync(cancellationToken);

    public async Task<bool> AutomaticBackupAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(AutomaticBackupAsync), nameof(BackupService));

        // Only the configuration is used here; the second tuple element is discarded.
        var (config, _) = await _backupRestoreConfigurationService.GetAsync(cancellationToken);
        var backups = await _store.GetBackupsAsync(cancellationToken);
        // Only automatic backups count toward the interval, so on-demand ones are ignored. The
        // latest one by header date is used.
        var mostRecenteAutomaticBackup = backups
            .Where(static x => x.MetaData.IsAutomaticBackup)
            .OrderByDescending(static x => x.MetaData.Date)
            .FirstOrDefault();

        var isNewAutomaticBackupRequired = IsNewAutomaticBackupRequired(mostRecenteAutomaticBackup?.MetaData, config);
        _logger.LogInformation("Is automatic backup required ? {IsRequired}", isNewAutomaticBackupRequired);

        if (!isNewAutomaticBackupRequired)
        {
            return false;
        }

        _logger.LogInformation("Creating automatic backup...");
        // The event is published only when a backup will actually be made, before the data is
        // gathered. A false return means no event was published and nothing was saved.
        await _mediator.Publish(new BackupStartedDomainEvent(), cancellationToken);
        // An automatic backup has no user, so its header records an empty user name.
        var backupToSave = await CreateBackupFileAsync(isAutomaticBackup: true, username: string.Empty, cancellationToken);
        await _store.SaveAsync(backupToSave, config.Password, cancellationToken);
        return true;
    }

    public async Task OnDemandBackupAsync(string password, string username, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(OnDemandBackupAsync), nameof(BackupService));

        var backupFile = await CreateBackupFileAsync(isAutomaticBackup: false, username, cancellationToken);
        await _store.SaveAsync(backupFile, password, cancellationToken);
    }

    /// <summary>
    /// Builds the same on-demand file but never saves it; the interpreter turns it into bytes using
    /// the caller's password.
    /// </summary>
    public async Task<byte[]> GetOnDemandBackupAsync(string password, string username, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(OnDemandBackupAsync), nameof(BackupService));

        var backupFile = await CreateBackupFileAsync(isAutomaticBackup: false, username, cancellationToken);
        return _interpreter.Interpret(backupFile, password);
    }

    public async Task<IReadOnlyDictionary<BackupInformation, Exception>> ApplyRetentionPolicyAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called {Method}() for {Service}.", nameof(ApplyRetentionPolicyAsync), nameof(BackupService));

        var backupConfiguration = (await _backupRestoreConfigurationService.GetAsync(cancellationToken)).configuration;
        // The cutoff is counted in hours. With RetentionPolicyInterval 72 the limit is now minus
        // 72 hours, and a backup dated exactly at the limit is kept because the comparison below
        // is strict.
        var retetionPolicyLimitDate = _dateTimeProvider.DateTimeOffsetUtcNow.AddHours(-backupConfiguration.RetentionPolicyInterval);

        var backups = await _store.GetBackupsAsync(cancellationToken);
        // Automatic and on-demand backups alike fall under retention.
        var backupsToDelete = backups.Where(x => x.MetaData.Date < retetionPolicyLimitDate).ToList();
        var deletes = new Dictionary<BackupInformation, Exception>();

        foreach (var backup in backupsToDelete)
        {
            var delete = await DeleteBackupFileAsync(backup, cancellationToken);
            // Every attempted backup gets an entry: null for a successful delete, or the caught
            // exception.
            deletes.Add(delete.Key, delete.Value);
        }

        return deletes;
    }

    private async Task<BackupFile> CreateBackupFileAsync(bool isAutomaticBackup, string username, CancellationToken cancellationToken)
    {
        // The header date is taken before the data is collected.
        var currentDate = _dateTimeProvider.DateTimeOffsetUtcNow;

        _logger.LogInformation("Retrieving backup data...");
        var backupData = await _backupDataProvider.GetBackupDataAsync(cancellationToken);

        return new BackupFile(new BackupHeader(currentDate, backupData.Version ?? _defaultBackupVersion, isAutomaticBackup, username), backupData);
    }

    private bool IsNewAutomaticBackupRequired(BackupHeader? mostRecenteAutomaticBackup, BackupConfiguration configuration)
    {
        // With no previous automatic backup, a new one is always due.
        if (mostRecenteAutomaticBackup is null)
        {
            return true;
        }

        // Example: a last automatic backup at 10:00 with BackupInterval 24 makes the next one due
        // from 10:00 the following day. The check is inclusive, so exactly that time already
        // counts.
        var mostRecenteBackupPlusInterval = mostRecenteAutomaticBackup.Date.AddHours(configuration.BackupInterval);
        return _dateTimeProvider.DateTimeOffsetUtcNow >= mostRecenteBackupPlusInterval;
    }

    private async Task<KeyValuePair<BackupInformation, Exception?>> DeleteBackupFileAsync(BackupInformation backup, CancellationToken cancellationToken)
    {
        // Every exception is caught, cancellation included, so a failed delete is logged and
        // reported while the retention loop goes on to the next backup.
        try
        {
            await _store.DeleteBackupAsync(backup.Name, cancellationToken);
            _logger.LogInformation("The {backupName} backup was deleted in compliance with the retention policy stipulated.", backup);
            return new KeyValuePair<BackupInformation, Exception?>(backup, null);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error when trying to delete the backup file: {backupName}", backup);
            return new KeyValuePair<BackupInformation, Exception?>(backup, ex);
        }
    }
}
