/*
 * Publishes all domain events at once and completes when every handler finishes; no publishing
 * order is kept.
 */
using MediatR;

namespace Ixdalin.VALVOZA.Infrastructure.Extensions;

internal static class MediatorExtensions
{
    public static Task PublishAsync(
        this IMediator mediator, IEnumerable<INotification> domainEvents, CancellationToken cancellationToken)
        => Task.WhenAll(domainEvents.Select(ev => mediator.Publish(ev, cancellationToken)));
}
