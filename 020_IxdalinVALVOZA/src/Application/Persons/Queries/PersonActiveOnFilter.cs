/*
 * Immutable record holding optional Start and End times; neither is required or checked for order.
 */
namespace Ixdalin.VALVOZA.Application.Persons.Queries;

public sealed record PersonActiveOnFilter
{
	public DateTime? Start { get; init; }
	public DateTime? End { get; init; }
}
