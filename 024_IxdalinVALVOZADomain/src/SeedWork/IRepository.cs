/*
 * Gives every repository access to the unit of work it shares, through one property.
 */
namespace Ixdalin.VALVOZA.Domain.SeedWork
{
	public interface IRepository
	{
		IUnitOfWork UnitOfWork { get; }
	}
}
