using MediatR;

namespace Ixdalin.VALVOZA.Domain.Events.Changes;

/// <summary>
/// An event an entity raises; the unit of work publishes it through MediatR after saving.
/// </summary>
public interface IDomainEvent : INotification
{
}
