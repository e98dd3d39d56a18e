using Ixdalin.MessageBroker.Contracts.Commands.Events;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// Provides methods to publish a MessageBroker event to a topic.
/// </summary>
public interface IEventPublisherService
{
    /// <summary>
    /// Creates a <see cref="PublishEventCommand"/> and sends it onto the MessageBroker.
    /// </summary>
    /// <param name="cmd">The <see cref="PublishEventCommand"/> instance.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task PublishAsync(PublishEventCommand cmd, CancellationToken cancellationToken);
}
