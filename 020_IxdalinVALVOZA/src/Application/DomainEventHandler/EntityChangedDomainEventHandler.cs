/*
 * Pushes person, device and device group changes to every client connected to ChangesHub through
 * SignalR. Each handler does nothing if cancellation was already requested or the hub's All client
 * proxy is null; otherwise it maps the domain entity to its API model with AutoMapper and calls
 * PublishChangeAsync, which names the client method after the entity and action. MediatR delivers
 * each notification to every handler registered for its type, so these events are also audited by
 * AuditTrailDomainEventHandler.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.Events.Changes;
using Ixdalin.VALVOZA.Hubs;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Persons;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DomainEventHandler;

internal sealed class EntityChangedDomainEventHandler(
    ILogger<EntityChangedDomainEventHandler> logger, IHubContext<ChangesHub> hubContext, IMapper mapper)
    : INotificationHandler<PersonChangedDomainEvent>,
        INotificationHandler<DeviceChangedDomainEvent>,
        INotificationHandler<DeviceGroupChangedDomainEvent>
{
    /// <summary>
    /// Primary-constructor parameters are null-checked once, while the fields are initialized.
    /// </summary>
    private readonly ILogger<EntityChangedDomainEventHandler> _logger =
        logger ?? throw new ArgumentNullException(nameof(logger));

    private readonly IHubContext<ChangesHub> _hubContext =
        hubContext ?? throw new ArgumentNullException(nameof(hubContext));

    private readonly IMapper _mapper =
        mapper ?? throw new ArgumentNullException(nameof(mapper));

    public Task Handle(PersonChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Don't process events if cancellation is requested
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.CompletedTask;
        }

        // Check if hub context is valid before attempting to send messages
        if (_hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug(
            "Sending person changed notification for person: {PersonId}", domainEvent.Person.Id
        );

        // Clients receive the mapped PersonModel, not the domain entity itself.
        var payload = _mapper.Map<PersonModel>(domainEvent.Person);

        return PublishChangeAsync(entity: "Person", payload, action: domainEvent.Action);
    }

    public Task Handle(DeviceChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Don't process events if cancellation is requested
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.CompletedTask;
        }

        // Check if hub context is valid before attempting to send messages
        if (_hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug(
            "Sending device changed notification: {DeviceId}", domainEvent.Device.Id
        );

        // Devices are sent to clients as the DeviceConfig model.
        var payload = _mapper.Map<DeviceConfig>(domainEvent.Device);

        return PublishChangeAsync(entity: "Device", payload, action: domainEvent.Action);
    }

    public Task Handle(DeviceGroupChangedDomainEvent domainEvent, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(domainEvent);

        // Don't process events if cancellation is requested
        if (cancellationToken.IsCancellationRequested)
        {
            return Task.CompletedTask;
        }

        // Check if hub context is valid before attempting to send messages
        if (_hubContext?.Clients.All == null)
        {
            return Task.CompletedTask;
        }

        _logger.LogDebug("Sending device group changed notification: {DeviceGroupId}", domainEvent.DeviceGroup.Id);

        // Device groups are sent to clients as the Group model.
        var payload = _mapper.Map<Group>(domainEvent.DeviceGroup);

        return PublishChangeAsync(entity: "DeviceGroup", payload, action: domainEvent.Action);
    }

    /// <summary>
    /// The client method name is On followed by entity and action, e.g. entity Device with action
    /// Updated gives OnDeviceUpdated. CancellationToken.None is passed, so once a handler's early
    /// cancellation check has passed, the send itself is not cancelled.
    /// </summary>
    private Task PublishChangeAsync(string entity, object payload, EntityActions action)
        => _hubContext.Clients.All.SendAsync(
            method: $"On{entity}{action}", payload, CancellationToken.None
        );
}
