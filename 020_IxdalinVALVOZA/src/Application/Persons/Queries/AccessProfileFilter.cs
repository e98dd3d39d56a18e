/*
 * Immutable record carrying an optional access profile id; null when none was supplied.
 */
namespace Ixdalin.VALVOZA.Application.Persons.Queries;

public sealed record AccessProfileFilter
{
	public Guid? AccessProfileId { get; init; }
}
