/*
 * Turns backup domain events into stored history entries and real-time SignalR broadcasts. Each
 * Handle overload checks the event, logs it, and sends a notification to every connected client
 * through PublishChangeAsync. The completed, failed, deleted and deletion-failed overloads first
 * write a history record through CreateHistoryAsync, while the started, cancellation-request and
 * canceled overloads only broadcast. History writes from this handler are serialized through one
 * shared named lock. An error thrown by the history service is logged and swallowed, so the
 * broadcast that follows still goes out.
 */
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Constants;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Hubs;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Application.BackupRestoreStateEventHandler;

/// <summary>
///     Backup restore notification event handler.
/// </summary>
internal sealed class BackupStateEventHandler : INotificationHandler<BackupCancellationRequestDomainEvent>,
                                                INotificationHandler<BackupCanceledDomainEvent>,
                                                INotificationHandler<BackupFailedDomainEvent>,
                                                INotificationHandler<BackupStartedDomainEvent>,
                                                INotificationHandler<BackupCompletedDomainEvent>,
                                                INotificationHandler<BackupDeletedDomainEvent>,
                                                INotificationHandler<BackupDeletionFailedDomainEvent>
{
    private readonly ILogger<BackupStateEventHandler> _logger;
    /// <summary>
    /// Every notification is sent to Clients.All, so each connected hub client receives each backup
    /// state change.
    /// </summary>
    private readonly IHubContext<BackupRestoreHub> _hubContext;

    private readonly IBackupRestoreHistoryService _backupRestoreHistoryService;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IExceptionTranslator _exceptionTranslator;
    /// <summary>
    /// Named lock held around each history insert; the key is the class name, so all calls from
    /// this handler share one lock.
    /// </summary>
    private readonly ILock _lock;

    /// <summary>
    ///     Initializes a new instance of the <see cref="BackupStateEventHandler"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">Thrown when a parameter is null.</exception>
    public BackupStateEventHandler(
        ILogger<BackupStateEventHandler> logger,
        IHubContext<BackupRestoreHub> hubContext,
        IBackupRestoreHistoryService backupRestoreHistoryService,
        IDateTimeProvider dateTimeProvider,
        IExceptionTranslator exceptionTranslator,
        ILock genericLock)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _hubContext = hubContext ?? throw new ArgumentNullException(nameof(hubContext));

        _backupRestoreHistoryService = backupRestoreHistoryService ?? throw new ArgumentNullException(nameof(backupRestoreHistoryService));
        _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
        _lock = genericLock ?? throw new ArgumentNullException(nameof(genericLock));
    }

    /// <inheritdoc/>
    public Task Handle(BackupCancellationRequestDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        // Throws ArgumentNullException for a null event before anything is logged or sent.
        ValidateArguments(domainEvent, cancellationToken);

        _logger.LogDebug("Sending backup cancellation requested notification. On demand: {OnDemand}", domainEvent.OnDemand);

        // The payload carries the on-demand flag and the event's Action, and the client method is
        // "OnBackup" because PublishChangeAsync prefixes the entity with "On".
        return PublishChangeAsync("Backup", new BackupRestoreNotification<bool>(domainEvent.OnDemand, domainEvent.Action));
    }

    /// <inheritdoc/>
    public Task Handle(BackupCanceledDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ValidateArguments(domainEvent, cancellationToken);

        _logger.LogDebug("Sending backup canceled notification. On demand: {OnDemand}", domainEvent.OnDemand);

        // Same payload shape as the cancellation request, so clients can tell the two apart only
        // by the Action the event carries.
        return PublishChangeAsync("Backup", new BackupRestoreNotification<bool>(domainEvent.OnDemand, domainEvent.Action));
    }

    /// <inheritdoc/>
    public async Task Handle(BackupFailedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ValidateArguments(domainEvent, cancellationToken);

        string exceptionMessage = domainEvent.Exception.Message;

        _logger.LogDebug("Creating history and sending backup failed notification: {Exception}", domainEvent.Exception);

        // When the translator knows a resource key, history stores only that key and no raw
        // message. Otherwise the raw message is kept and the key falls back to the
        // NotLocalizableError name. For example, an untranslated exception with message "Disk
        // full" is stored as key "NotLocalizableError" with message "Disk full".
        string? resourceKey = _exceptionTranslator.GetTranslationResourceKey(domainEvent.Exception);
        string? message = resourceKey is null ? exceptionMessage : null;

        // History is written before the broadcast. The action is picked by OnDemand: on-demand
        // failures become OnDemandBackupFailed and the rest become AutomaticBackupFailed.
        await CreateHistoryAsync(
                    action: domainEvent.OnDemand ? BackupRestoreAction.OnDemandBackupFailed : BackupRestoreAction.AutomaticBackupFailed,
                    userContext: domainEvent.UserContext,
                    resourceKey: resourceKey ?? nameof(UnLocalizedErrorsTranslations.NotLocalizableError),
                    message: message,
                    cancellationToken: cancellationToken
        );

        // Clients always get the raw exception message, even when the history entry holds only a
        // resource key.
        await PublishChangeAsync("Backup", new BackupRestoreNotification<string>(domainEvent.Exception.Message, domainEvent.Action));
    }

    /// <inheritdoc/>
    public Task Handle(BackupStartedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ValidateArguments(domainEvent, cancellationToken);

        _logger.LogDebug("Sending backup started notification. On demand: {OnDemand}", domainEvent.OnDemand);

        return PublishChangeAsync("Backup", new BackupRestoreNotification<bool>(domainEvent.OnDemand, domainEvent.Action));
    }

    /// <inheritdoc/>
    public async Task Handle(BackupCompletedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        // A successful backup records no resource key and no message, only the action and the
        // user.
        ValidateArguments(domainEvent, cancellationToken);

        _logger.LogDebug("Creating history and sending backup stopped notification. On demand: {OnDemand}", domainEvent.OnDemand);

        // OnDemand selects between OnDemandBackupSuccess and AutomaticBackupSuccess.
        await CreateHistoryAsync(
                    action: domainEvent.OnDemand ? BackupRestoreAction.OnDemandBackupSuccess : BackupRestoreAction.AutomaticBackupSuccess,
                    userContext: domainEvent.UserContext,
                    resourceKey: null,
                    message: null,
                    cancellationToken: cancellationToken
        );

        await PublishChangeAsync("Backup", new BackupRestoreNotification<bool>(domainEvent.OnDemand, domainEvent.Action));
    }

    /// <inheritdoc/>
    public async Task Handle(BackupDeletedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ValidateArguments(domainEvent, cancellationToken);

        // The log and the history entry both use the deleted backup's metadata date, which
        // identifies which backup was removed.
        _logger.LogDebug("Creating history and sending backup deleted notification. backup date: {backupDate}", domainEvent.BackupInformation.MetaData.Date);

        // Unlike the backup outcome handlers, deletion passes backupDate so the history entry
        // points at the specific backup.
        await CreateHistoryAsync(
                    action: BackupRestoreAction.BackupDeleteSuccess,
                    userContext: domainEvent.UserContext,
                    resourceKey: null,
                    message: null,
                    backupDate: domainEvent.BackupInformation.MetaData.Date,
                    cancellationToken: cancellationToken
        );

        // The payload is the deleted backup's date, not the on-demand flag.
        await PublishChangeAsync("Backup", new BackupRestoreNotification<DateTimeOffset>(domainEvent.BackupInformation.MetaData.Date, domainEvent.Action));
    }

    /// <inheritdoc/>
    public async Task Handle(BackupDeletionFailedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ValidateArguments(domainEvent, cancellationToken);

        string exceptionMessage = domainEvent.Exception.Message;

        _logger.LogDebug("Creating history and sending backup deletion failed notification : {Exception}", domainEvent.Exception);

        // Same translation rule as a failed backup: use the key if one exists, otherwise keep the
        // raw message under the NotLocalizableError key.
        string? resourceKey = _exceptionTranslator.GetTranslationResourceKey(domainEvent.Exception);
        string? message = resourceKey is null ? exceptionMessage : null;

        await CreateHistoryAsync(
                    action: BackupRestoreAction.BackupDeleteFailed,
                    userContext: domainEvent.UserContext,
                    resourceKey: resourceKey ?? nameof(UnLocalizedErrorsTranslations.NotLocalizableError),
                    message: message,
                    backupDate: domainEvent.BackupInformation.MetaData.Date,
                    cancellationToken: cancellationToken
        );

        // The payload bundles the backup date and the exception in one tuple.
        await PublishChangeAsync(
                    "Backup",
                    new BackupRestoreNotification<(DateTimeOffset backupDate, Exception error)>((domainEvent.BackupInformation.MetaData.Date, domainEvent.Exception), domainEvent.Action)
        );
    }

    /// <summary>
    /// Declares to nullable flow analysis that _hubContext is non-null after this call returns; the
    /// constructor already rejects a null hub context.
    /// </summary>
    [MemberNotNull(nameof(_hubContext))]
    private void ValidateArguments(BackupRestoreDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // A requested cancellation does not throw here. The method just returns, and the calling
        // handler goes on to log and publish.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        _ = _hubContext?.Clients.All;
    }

    private Task PublishChangeAsync<T>(
                                string entity,
                                BackupRestoreNotification<T> notification)
    {
        // The client method name is "On" plus the entity, so "Backup" becomes "OnBackup". The send
        // task is returned unawaited, and callers either await it or return it.
        return _hubContext.Clients.All.SendAsync("On" + entity, notification);
    }

    private async Task CreateHistoryAsync(
                                BackupRestoreAction action,
                                UserContext? userContext = null,
                                string? resourceKey = null,
                                string? message = null,
                                DateTimeOffset? backupDate = null,
                                CancellationToken cancellationToken = default)
    {
        // The lock is taken outside the try block. If acquiring it throws, for example on
        // cancellation, Release is not called and the exception reaches the Handle method, which
        // then skips its broadcast.
        await _lock.LockAsync(nameof(BackupStateEventHandler), cancellationToken);

        try
        {
            // The timestamp comes from the injected provider in UTC, and a null user context is
            // stored as an empty user name.
            await _backupRestoreHistoryService.CreateAsync(_dateTimeProvider.DateTimeOffsetUtcNow, action, userContext?.UserName ?? string.Empty, resourceKey, message, backupDate, cancellationToken);
        }
        catch (Exception ex)
        {
            // The error is only logged and not rethrown, so the caller still publishes its
            // notification.
            _logger.LogError(ex, "Failed to create backup history.");
        }
        finally
        {
            // Released in finally, so the lock is freed even when the insert fails.
            _lock.Release(nameof(BackupStateEventHandler));
        }
    }
}
