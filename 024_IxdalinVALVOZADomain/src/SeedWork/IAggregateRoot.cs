namespace Ixdalin.VALVOZA.Domain.SeedWork;

/// <summary>
/// Marks an entity that a repository loads and saves as a whole.
/// </summary>
public interface IAggregateRoot
{
}
