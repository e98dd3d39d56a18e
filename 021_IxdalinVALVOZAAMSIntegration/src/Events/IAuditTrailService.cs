namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// Provides methods to publish a MessageBroker event to a topic.
/// </summary>
public interface IAuditTrailService
{
    /// <summary>
    /// Creates a <see cref="PublishEventCommand"/> and sends it onto the MessageBroker.
    /// </summary>
    /// <param name="builder">The builder to create the event type.</param>
    /// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task PublishAsync(EventSpecificationBuilder builder, CancellationToken cancellationToken);
}
