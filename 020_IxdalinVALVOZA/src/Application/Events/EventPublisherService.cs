/*
 * Publishes event commands through the MassTransit publish endpoint and rejects a null command
 * before it reaches the broker.
 */
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.MessageBroker.Contracts.Commands.Events;
using MassTransit;

namespace Ixdalin.VALVOZA.Application.Events;

internal sealed class EventPublisherService : IEventPublisherService
{
    private readonly IPublishEndpoint _publisher;

    public EventPublisherService(IPublishEndpoint publishEndpoint)
    {
        _publisher = publishEndpoint ?? throw new ArgumentNullException(nameof(publishEndpoint));
    }

    public Task PublishAsync(PublishEventCommand cmd, CancellationToken cancellationToken)
    {
        if (cmd is null)
        {
            throw new ArgumentNullException(nameof(cmd));
        }
        // Publish delivers the command to every consumer subscribed to its message type, and the
        // task is handed straight back to the caller.
        return _publisher.Publish(cmd, cancellationToken);
    }
}
