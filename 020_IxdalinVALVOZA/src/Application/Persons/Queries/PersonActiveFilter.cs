/*
 * Immutable record with separate Active and Inactive flags; nothing stops both being set.
 */
namespace Ixdalin.VALVOZA.Application.Persons.Queries;

public sealed record PersonActiveFilter
{
	public bool Active { get; init; }
	public bool Inactive { get; init; }
}
