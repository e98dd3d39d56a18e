/*
 * Handles the unacknowledged-count domain event. It reads how many backup and restore history
 * entries are still unacknowledged and broadcasts that number to every client connected to
 * BackupRestoreHub, under the client method "OnBackupRestoreHistory". The read and the send run
 * while a lock keyed by the handler's class name is held. Failures in counting or sending are
 * logged and swallowed, so the publisher of the event never sees them. Once the lock is acquired,
 * it is always released.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Hubs;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using MediatR;
using System;

using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.BackupRestore.Events;

namespace Ixdalin.VALVOZA.Application.BackupRestoreHistoryEventHandlers;

internal sealed class BackupRestoreHistoryEventHandler :
    INotificationHandler<BackupRestoreHistoryUnacknowledgedCountDomainEvent>
{
    /// <summary>
    /// Combined with the "On" prefix in PublishChangeAsync, this yields the client method name
    /// "OnBackupRestoreHistory".
    /// </summary>
    private const string BackupRestoreHistoryEntity = "BackupRestoreHistory";

    private readonly ILogger<BackupRestoreHistoryEventHandler> _logger;
    private readonly IHubContext<BackupRestoreHub> _hubContext;
    private readonly IBackupRestoreHistoryService _backupRestoreHistoryService;
    private readonly ILock _lock;

    public BackupRestoreHistoryEventHandler(ILogger<BackupRestoreHistoryEventHandler> logger,
                                            IHubContext<BackupRestoreHub> hubContext,
                                            IBackupRestoreHistoryService backupRestoreHistoryService,
                                            ILock genericLock)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _hubContext = hubContext ?? throw new ArgumentNullException(nameof(hubContext));
        _backupRestoreHistoryService = backupRestoreHistoryService ?? throw new ArgumentNullException(nameof(backupRestoreHistoryService));
        _lock = genericLock ?? throw new ArgumentNullException(nameof(genericLock));
    }

    public async Task Handle(BackupRestoreHistoryUnacknowledgedCountDomainEvent unacknowledgedCountEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(unacknowledgedCountEvent);

        // An already cancelled token ends the handler quietly, without taking the lock or
        // throwing.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        // Acquired before the try block, so if acquiring throws, the finally never releases a lock
        // that was never obtained.
        await _lock.LockAsync(nameof(BackupRestoreHistoryEventHandler), cancellationToken);

        try
        {
            _logger.LogInformation("Sending backup / restore history unacknowledged count notification.");
                
            // The count is read inside the lock so that it is taken together with the send that
            // reports it.
            int number = _backupRestoreHistoryService.NumberOfUnacknowledged();
            await PublishChangeAsync(BackupRestoreHistoryEntity,
                                            new BackupRestoreHistoryNotification<int>(number, BackupRestoreHistoryActions.UnacknowledgedCount));
        }
        catch (Exception exception)
        {
            // Logged rather than rethrown, so Handle completes normally even when the count or the
            // broadcast fails.
            _logger.LogError(exception, "Failed to create backup / restore history unacknowledged count notification.");
        }
        finally
        {
            // Released with the same key it was acquired with; the keys must match for the pair to
            // correspond.
            _lock.Release(nameof(BackupRestoreHistoryEventHandler));
        }
    }

    /// <summary>
    /// Broadcasts to all connected clients; the method name is "On" followed by the entity, and the
    /// typed notification wraps the payload together with its action.
    /// </summary>
    private Task PublishChangeAsync<T>(string entity,
                                       BackupRestoreHistoryNotification<T> notification)
        => _hubContext.Clients.All.SendAsync($"On{entity}", notification);
}
