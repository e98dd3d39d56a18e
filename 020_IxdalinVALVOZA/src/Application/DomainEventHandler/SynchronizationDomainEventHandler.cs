/*
 * Forwards synchronization domain events for devices and ACE persons to every client connected to
 * the synchronization hub. Each Handle overload skips the send when cancellation is already
 * requested or no client proxy is available, and otherwise builds a notification from the event's
 * result. The device overload first maps the device to a DeviceConfig through AutoMapper. Clients
 * receive these under the method names OnDeviceSynchronization and OnPersonSynchronization.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Hubs;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.SignalR;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DomainEventHandler;

#pragma warning disable CA1812
internal sealed class SynchronizationDomainEventHandler(
    ILogger<SynchronizationDomainEventHandler> logger,
    IHubContext<SynchronizationHub> hubContext,
    IMapper mapper) : INotificationHandler<SynchronizationDeviceDomainEvent>, INotificationHandler<SynchronizationAcePersonDomainEvent>
{
    private readonly ILogger<SynchronizationDomainEventHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IMapper _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    private readonly IHubContext<SynchronizationHub> _hubContext = hubContext ?? throw new ArgumentNullException(nameof(hubContext));

    public Task Handle(SynchronizationDeviceDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Cancellation is checked only here; the token is not passed to SendAsync, so once a send
        // has started the token does not cancel it.
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.CompletedTask;
        }

        if (_hubContext?.Clients.All is null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending device related synchronization notification");

        // The returned task is the send itself, so a failed send surfaces to the caller rather
        // than being logged here.
        return PublishAsync(domainEvent.Device, domainEvent.Result);
    }

    public Task Handle(SynchronizationAcePersonDomainEvent domainEvent, CancellationToken cancellationToken)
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

        _logger.LogDebug("Sending ACE person synchronization result notification");

        return PublishAsync(domainEvent.AcePersonId, domainEvent.Result);
    }

    private Task PublishAsync(Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate.Device device, Domain.Events.Synchronization.SynchronizationResult result)
    {
        // Only the success flag and the action are copied from the result, and the DeviceConfig
        // mapping decides which device fields reach the clients.
        var notification = new DeviceNotification()
        {
            Device = _mapper.Map<DeviceConfig>(device),
            Successful = result.Successful,
            Action = result.Action
        };

        return _hubContext.Clients.All.SendAsync("OnDeviceSynchronization", notification);
    }

    private Task PublishAsync(string acePersonId, Domain.Events.Synchronization.SynchronizationResult result)
    {
        var notification = new AceNotification()
        {
            AcePersonId = acePersonId,
            Successful = result.Successful,
            Action = result.Action
        };

        return _hubContext.Clients.All.SendAsync("OnPersonSynchronization", notification);
    }
}
