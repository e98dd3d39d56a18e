/*
 * Stages device history entries on VALVOZAContext and reads them back per device in pages, newest
 * first. AddAsync only queues the entries; they are written when the caller saves through
 * UnitOfWork. The page query and the count apply the same device filter, so the two can be paired
 * for paging.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Infrastructure.Repositories;

internal sealed class DeviceHistoryRepository : IDeviceHistoryRepository
{
    private readonly VALVOZAContext _context;

    public DeviceHistoryRepository(VALVOZAContext context)
    {
        _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    public IUnitOfWork UnitOfWork => _context;

    public IQueryable<DeviceHistory> AllDeviceHistory => _context.DeviceHistories;

    /// <summary>
    /// Null input throws, and an empty sequence adds nothing; the work is synchronous, so a
    /// completed task is returned.
    /// </summary>
    public Task AddAsync(IEnumerable<DeviceHistory> entries)
    {
        ArgumentNullException.ThrowIfNull(entries, nameof(entries));
        foreach (var entry in entries)
        {
            _context.DeviceHistories.Add(entry);
        }

        return Task.CompletedTask;
    }

    public async Task<IReadOnlyList<DeviceHistory>> GetHistoryAsync(Guid deviceId, int entriesToSkip, int maxEntries, CancellationToken cancellationToken)
    {
        // Sorting by HistoryTime before Skip and Take makes pages stable: with entriesToSkip 20
        // and maxEntries 10, entries 21 to 30 counting from the newest are returned.
        return (await _context.DeviceHistories
                .AsNoTracking()
                .Where(x => x.DeviceId == deviceId)
                .OrderByDescending(x => x.HistoryTime)
                .Skip(entriesToSkip)
                .Take(maxEntries)
                .ToListAsync(cancellationToken)).AsReadOnly();
    }

    /// <summary>
    /// Counts every entry for the device, ignoring paging, to give the total behind the pages.
    /// </summary>
    public Task<int> GetTotalNumberOfRecordsAsync(Guid deviceId, CancellationToken cancellationToken)
    {
        return _context.DeviceHistories
            .AsNoTracking()
            .Where(x => x.DeviceId == deviceId)
            .CountAsync(cancellationToken);
    }
}
