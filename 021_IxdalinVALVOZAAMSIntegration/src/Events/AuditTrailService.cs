/*
 * Turns an event specification builder into a published audit trail event. PublishAsync attaches
 * the current user context, fills in missing event text from the event type's name, builds the
 * specification and wraps it in a PublishEventCommand for IEventPublisherService to send. When no
 * user context is available, nothing is published.
 */
using Ixdalin.Ace.Authorization.Client.Services;
using Ixdalin.MessageBroker.Contracts.Commands.Events;
using Ixdalin.MessageBroker.Contracts.Payloads;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

internal sealed class AuditTrailService : IAuditTrailService
{
    private readonly ILogger<AuditTrailService> _logger;
    private readonly IEventTypeProvider _eventTypeProvider;
    private readonly IUserContextProvider _userContextProvider;
    private readonly IEventPublisherService _publisher;

    public AuditTrailService(ILogger<AuditTrailService> logger, IEventTypeProvider eventTypeProvider, IUserContextProvider userContextProvider, IEventPublisherService publishEndpoint)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _eventTypeProvider = eventTypeProvider ?? throw new ArgumentNullException(nameof(eventTypeProvider));
        _userContextProvider = userContextProvider ?? throw new ArgumentNullException(nameof(userContextProvider));
        _publisher = publishEndpoint ?? throw new ArgumentNullException(nameof(publishEndpoint));
    }

    public Task PublishAsync(EventSpecificationBuilder builder, CancellationToken cancellationToken)
    {
        if (builder is null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        // Audit events are tied to a user. Without one, the method logs at trace level and returns
        // a completed task, so callers cannot tell from the result that nothing was sent.
        var userContext = _userContextProvider.GetUserContext();
        if (userContext is null)
        {
            _logger.LogTrace("No user context found, no audit trail event created!");
            return Task.CompletedTask;
        }

        // The returned builder is used from here on, so the context and later text reach Build.
        builder = builder.WithContext(userContext);

        // Explicit text wins, and only null or empty text falls back to the event type name. If
        // the type id is unknown, the text stays empty.
        if (string.IsNullOrEmpty(builder.EventText))
        {
            var eventType = _eventTypeProvider.GetEventType(builder.EventTypeId);
            if (eventType is not null)
            {
                builder = builder.WithText(eventType.Name);
            }
        }

        return PublishAsync(builder.Build(), cancellationToken);
    }

    private Task PublishAsync(EventSpecification eventSpecification, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(eventSpecification);

        var cmd = new PublishEventCommand { EventSpecification = eventSpecification };

        _logger.LogInformation("Publishing audit trail event ...");

        return _publisher.PublishAsync(cmd, cancellationToken);
    }
}
