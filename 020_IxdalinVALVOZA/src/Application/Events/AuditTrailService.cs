/*
 * Turns an event builder into an audit trail event and hands it on for publishing. The public
 * PublishAsync attaches the current user context, fills in missing event text from the event type,
 * builds the specification and passes it to the private overload. That overload wraps the
 * specification in a PublishEventCommand for the injected publisher. When there is no user
 * context, nothing is built or published.
 */
using Ixdalin.MessageBroker.Contracts.Commands.Events;
using Ixdalin.MessageBroker.Contracts.Payloads;

namespace Ixdalin.VALVOZA.Application.Events;

internal sealed class AuditTrailService : IAuditTrailService
{
    private readonly ILogger<AuditTrailService> _logger;
    private readonly IEventTypeProvider _eventTypeProvider;
    private readonly Ixdalin.VALVOZA.Providers.IUserContextProvider _userContextProvider;
    private readonly IEventPublisherService _publisher;

    public AuditTrailService(ILogger<AuditTrailService> logger,
        IEventTypeProvider eventTypeProvider,
        Ixdalin.VALVOZA.Providers.IUserContextProvider userContextProvider,
        IEventPublisherService publishEndpoint)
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
        // Events are only created for a known user. With no context the call logs and returns a
        // completed task, so the returned task looks the same whether or not anything was sent.
        var userContext = _userContextProvider.GetUserContext();
        if (userContext is null)
        {
            _logger.LogInformation("No user context found, " +
                "no audit trail event created!");
            return Task.CompletedTask;
        }
        // Each builder call's result is reassigned, so later steps and Build work on the builder
        // that already carries the context.
        builder = builder.WithContext(userContext);
        // Text set by the caller wins. Only null or empty text is replaced with the event type's
        // name, and if the type id resolves to nothing the text stays empty.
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
        if (eventSpecification is null)
        {
            throw new ArgumentNullException(nameof(eventSpecification));
        }
        // The specification travels inside this command, which is the message type handed to the
        // event publisher.
        var cmd = new PublishEventCommand()
        {
            EventSpecification = eventSpecification
        };
        _logger.LogInformation("Publishing audit trail event ...");
        return _publisher.PublishAsync(cmd, cancellationToken);
    }
}
