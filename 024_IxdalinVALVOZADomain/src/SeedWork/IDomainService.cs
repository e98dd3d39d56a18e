namespace Ixdalin.VALVOZA.Domain.SeedWork;

/// <summary>
/// Marks a domain service: logic over several aggregates that belongs to none of them.
/// </summary>
public interface IDomainService
{
}
