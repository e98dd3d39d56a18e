/*
 * Turns restore lifecycle domain events into SignalR broadcasts to all BackupRestoreHub clients,
 * sent under the method "OnRestore" and carrying the event's Action. Failed and completed events
 * first write a restore history record, stamped with the current UTC time and the user name from
 * the event's UserContext, and then broadcast. The cancellation-request, canceled and started
 * events only broadcast. Every handler returns early, without error, when the token is already
 * cancelled or no client proxy is available. History write failures are logged and swallowed, so
 * the broadcast still follows them.
 */
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Hubs;
using Ixdalin.VALVOZA.Infrastructure.Services;
using MediatR;
using System;

using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.BackupRestoreStateEventHandler;

internal sealed class RestoreStateEventHandler :
    INotificationHandler<RestoreCancellationRequestDomainEvent>,
    INotificationHandler<RestoreCanceledDomainEvent>,
    INotificationHandler<RestoreFailedDomainEvent>,
    INotificationHandler<RestoreStartedDomainEvent>,
    INotificationHandler<RestoreCompletedDomainEvent>
{
    /// <summary>
    /// Prefixed with "On" in PublishChangeAsync to form the client method name "OnRestore".
    /// </summary>
    private const string RestoreEntity = "Restore";

    private readonly ILogger<RestoreStateEventHandler> _logger;
    private readonly IHubContext<BackupRestoreHub> _hubContext;
    private readonly IBackupRestoreHistoryService _backupRestoreHistoryService;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IExceptionTranslator _exceptionTranslator;

    public RestoreStateEventHandler(ILogger<RestoreStateEventHandler> logger,
                                         IHubContext<BackupRestoreHub> hubContext,
                                         IBackupRestoreHistoryService backupRestoreHistoryService,
                                         IDateTimeProvider dateTimeProvider,
                                         IExceptionTranslator exceptionTranslator)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _hubContext = hubContext ?? throw new ArgumentNullException(nameof(hubContext));
        _backupRestoreHistoryService = backupRestoreHistoryService ?? throw new ArgumentNullException(nameof(backupRestoreHistoryService));
        _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        _exceptionTranslator = exceptionTranslator ?? throw new ArgumentNullException(nameof(exceptionTranslator));
    }

    public Task Handle(RestoreCancellationRequestDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // The constructor guarantees that _hubContext is set, so in practice this tests whether
        // Clients.All is null. Either condition ends the handler with a completed task and sends
        // no notification.
        if (cancellationToken.IsCancellationRequested || _hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending restore cancellation requested notification.");

        // The send task is returned, not awaited, so a failing send faults the task handed back to
        // the MediatR caller.
        return PublishChangeAsync(RestoreEntity,
                                  new BackupRestoreNotification(domainEvent.Action));
    }

    public Task Handle(RestoreCanceledDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        if (cancellationToken.IsCancellationRequested || _hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending restore canceled notification.");

        // Same pattern as the cancellation-request handler; only the log text and the event's
        // Action differ.
        return PublishChangeAsync(RestoreEntity,
                                  new BackupRestoreNotification(domainEvent.Action));
    }

    public async Task Handle(RestoreFailedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        if (cancellationToken.IsCancellationRequested || _hubContext?.Clients.All == null)
        {
            return;
        }

        // The exception is passed as a structured logging argument, not formatted into the
        // message.
        _logger.LogDebug("Creating history and sending restore failed notification: {Exception}", domainEvent.Exception);

        // A null key means the exception has no translation. The raw Message is then stored and
        // the key falls back to "NotLocalizableError". For example, a translated exception with
        // key "K" stores key "K" and a null message.
        var resourceKey = _exceptionTranslator.GetTranslationResourceKey(domainEvent.Exception);
        var message = resourceKey == null ? domainEvent.Exception.Message : null;
        await CreateHistoryAsync(BackupRestoreAction.RestoreFailed, domainEvent.UserContext, resourceKey ?? "NotLocalizableError", message, cancellationToken);

        // Unlike the history record, the clients always receive the raw exception message, whether
        // a translation exists or not.
        await PublishChangeAsync(RestoreEntity,
                                 new BackupRestoreNotification<string>(domainEvent.Exception.Message, domainEvent.Action));
    }

    public Task Handle(RestoreStartedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        if (cancellationToken.IsCancellationRequested || _hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending restore started notification.");

        // No history is written for a start; only the failure and completion events record one.
        return PublishChangeAsync(RestoreEntity,
                                  new BackupRestoreNotification(domainEvent.Action));
    }

    public async Task Handle(RestoreCompletedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        if (cancellationToken.IsCancellationRequested || _hubContext?.Clients.All == null)
        {
            return;
        }

        _logger.LogDebug("Creating history and sending restore stopped notification.");

        // Only the action, user and token are passed, so this history entry has no error key or
        // message.
        await CreateHistoryAsync(BackupRestoreAction.RestoreSuccess, domainEvent.UserContext, cancellationToken: cancellationToken);

        // Sent only after the history write has finished or its failure has been logged.
        await PublishChangeAsync(RestoreEntity,
                                 new BackupRestoreNotification(domainEvent.Action));
    }

    /// <summary>
    /// Overload for notifications that carry only an action; the generic one below is for
    /// notifications with a payload, such as the failure message.
    /// </summary>
    private Task PublishChangeAsync(string entity,
                                    BackupRestoreNotification notification)
        => _hubContext.Clients.All.SendAsync($"On{entity}", notification);

    private Task PublishChangeAsync<T>(string entity,
                                       BackupRestoreNotification<T> notification)
        => _hubContext.Clients.All.SendAsync($"On{entity}", notification);

    /// <summary>
    /// Writes one history entry stamped with the provider's UTC now. backupDate is always null
    /// here, and a missing UserContext or user name is stored as an empty string.
    /// </summary>
    private async Task CreateHistoryAsync(BackupRestoreAction action,
                                    UserContext? userContext = null,
                                    string? resourceKey = null,
                                    string? message = null,
                                    CancellationToken cancellationToken = default)
    {
        try
        {
            await _backupRestoreHistoryService.CreateAsync(historyTime: _dateTimeProvider.DateTimeOffsetUtcNow,
                                                            action: action,
                                                            username: userContext?.UserName ?? string.Empty,
                                                            errorLocalizationKey: resourceKey,
                                                            errorMessage: message,
                                                            backupDate: null,
                                                            cancellationToken: cancellationToken);
        }
        catch (Exception exception)
        {
            // Catching Exception also catches cancellation thrown by CreateAsync; in every case
            // the calling handler continues to its broadcast.
            _logger.LogError(exception, "Failed to create restore history.");
        }
    }
}
