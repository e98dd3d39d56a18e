/*
 * Declares storage for per-device history, with a bulk add and paged reads plus a total count,
 * each scoped to one device id.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate
{
    public interface IDeviceHistoryRepository : IRepository
    {
	    IQueryable<DeviceHistory> AllDeviceHistory { get; }

	    /// <summary>
	    /// Takes a collection rather than a single entry, and no cancellation token.
	    /// </summary>
	    Task AddAsync(IEnumerable<DeviceHistory> entries);

	    Task<IReadOnlyList<DeviceHistory>> GetHistoryAsync(Guid deviceId, int entriesToSkip, int maxEntries, CancellationToken cancellationToken);

	    Task<int> GetTotalNumberOfRecordsAsync(Guid deviceId, CancellationToken cancellationToken);
    }
}
