using System.Text.Json.Serialization;
using Ixdalin.VALVOZA.Domain.Events.Changes;

namespace Ixdalin.VALVOZA.Domain.SeedWork;

/// <summary>
/// Base of every aggregate and child entity: a Guid identity, the row version used as the
/// concurrency token, the creation and modification dates and the domain events raised since the
/// last save. Entities are also written to backups as JSON: the Id goes with them, the events do
/// not. Two entities of one type with the same Id are equal, also when loaded separately (the
/// synchronization keys its maps with untracked devices, groups and persons).
/// </summary>
public abstract class Entity
{
    private List<IDomainEvent>? _domainEvents;

    protected Entity() => Id = Guid.NewGuid();

    [JsonInclude]
    public Guid Id { get; protected set; }

    public byte[] RowVersion { get; set; } = [];

    public DateTimeOffset CreationDate { get; set; }

    public DateTimeOffset? ModificationDate { get; set; }

    [JsonIgnore]
    public IReadOnlyCollection<IDomainEvent>? DomainEvents => _domainEvents?.AsReadOnly();

    public void AddDomainEvent(IDomainEvent domainEvent)
    {
        _domainEvents ??= [];
        _domainEvents.Add(domainEvent);
    }

    public void RemoveDomainEvent(IDomainEvent domainEvent) => _domainEvents?.Remove(domainEvent);

    public void ClearDomainEvents() => _domainEvents?.Clear();

    public override bool Equals(object? obj) =>
        obj is Entity other && (ReferenceEquals(this, other) || (GetType() == other.GetType() && Id == other.Id));

    public override int GetHashCode() => Id.GetHashCode();
}
