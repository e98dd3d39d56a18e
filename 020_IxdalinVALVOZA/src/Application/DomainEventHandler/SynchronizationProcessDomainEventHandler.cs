/*
 * Broadcasts each synchronization process state change to all clients of the synchronization hub
 * under the method name OnProcessStateChanged, sending the ProcessState value unchanged. Nothing
 * is sent when cancellation was already requested or no client proxy is available, and the token
 * is not passed to the send itself.
 */
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Hubs;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DomainEventHandler;

#pragma warning disable CA1812
internal sealed class SynchronizationProcessDomainEventHandler(
    ILogger<SynchronizationProcessDomainEventHandler> logger,
    IHubContext<SynchronizationHub> hubContext) : INotificationHandler<SynchronizationProcessDomainEvent>
{
    private readonly ILogger<SynchronizationProcessDomainEventHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IHubContext<SynchronizationHub> _hubContext = hubContext ?? throw new ArgumentNullException(nameof(hubContext));

    public Task Handle(SynchronizationProcessDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        if (cancellationToken.IsCancellationRequested)
        {
            return Task.CompletedTask;
        }

        if (_hubContext?.Clients.All is null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending synchronization process state notification: {State}", domainEvent.ProcessState);

        // The send task is returned without being awaited, so a failed send surfaces to the
        // caller.
        return _hubContext.Clients.All.SendAsync("OnProcessStateChanged", domainEvent.ProcessState);
    }
}
