/*
 * Immutable record with two independent flags, both false unless set at initialization.
 */
namespace Ixdalin.VALVOZA.Application.Persons.Queries;

public sealed record DeviceUserFilter
{
	public bool MultiDevice { get; init; }
	public bool SingleDevice { get; init; }
}
