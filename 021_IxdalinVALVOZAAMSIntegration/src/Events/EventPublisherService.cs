/*
 * Thin adapter that publishes a PublishEventCommand through MassTransit's IPublishEndpoint,
 * rejecting a null command before anything is sent.
 */
using Ixdalin.MessageBroker.Contracts.Commands.Events;
using MassTransit;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

internal sealed class EventPublisherService : IEventPublisherService
{
    private readonly IPublishEndpoint _publisher;

    public EventPublisherService(IPublishEndpoint publishEndpoint)
    {
        _publisher = publishEndpoint ?? throw new ArgumentNullException(nameof(publishEndpoint));
    }

    public Task PublishAsync(PublishEventCommand cmd, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(cmd);

        // The explicit generic argument makes the message go out as PublishEventCommand.
        return _publisher.Publish<PublishEventCommand>(cmd, cancellationToken);
    }
}
