/*
 * Supplies the current UTC time through a replaceable interface.
 */
namespace Ixdalin.VALVOZA.Infrastructure.Services;

public interface IDateTimeProvider
{
    DateTimeOffset DateTimeOffsetUtcNow { get; }
}
