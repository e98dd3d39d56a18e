/*
 * Deletes device history rows in two passes, first rows older than a given number of days, then
 * rows whose device no longer exists, and returns the total. Each pass builds a query on the
 * shared database context and runs through ExecuteQueryAsync, which times it and turns any
 * exception into a count of zero. BulkDeleteAsync removes the matching rows in batches of the
 * configured BulkDeleteSize.
 */
using System.Diagnostics;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceHistoryAggregate;
using Ixdalin.VALVOZA.Infrastructure;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Ixdalin.VALVOZA.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Application.DeviceHistories.Services;

internal sealed class DeviceHistoryPurgingService : IDeviceHistoryPurgingService
{
    private readonly ILogger<DeviceHistoryPurgingService> _logger;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IOptionsSnapshot<DeviceHistoryOptions> _options;
    private readonly VALVOZAContext _databaseContext;

    public DeviceHistoryPurgingService(ILogger<DeviceHistoryPurgingService> logger, IDateTimeProvider dateTimeProvider, IOptionsSnapshot<DeviceHistoryOptions> options, VALVOZAContext databaseContext)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _dateTimeProvider = dateTimeProvider ?? throw new ArgumentNullException(nameof(dateTimeProvider));
        _options = options ?? throw new ArgumentNullException(nameof(options));
        _databaseContext = databaseContext ?? throw new ArgumentNullException(nameof(databaseContext));
    }

    /// <summary>
    /// The date pass always runs before the deleted-device pass, and a failed pass adds 0 to the
    /// sum without stopping the other.
    /// </summary>
    public async Task<int> PurgeHistoryAsync(int days, CancellationToken cancellationToken)
    {
        var purgedDate = await PurgeHistoryOlderThenGivenDaysAsync(days, cancellationToken);

        _logger.LogInformation("Purged device history by date: {DeletedHistoryEntries} entries", purgedDate);

        var purgedDeletedHistory = await PurgeHistoryForDeletedDevicesAsync(cancellationToken);

        _logger.LogInformation("Purged device history due to deleted devices: {DeletedHistoryEntries} entries", purgedDeletedHistory);

        return purgedDate + purgedDeletedHistory;
    }

    private Task<int> PurgeHistoryForDeletedDevicesAsync(CancellationToken cancellationToken)
    {
        return ExecuteQueryAsync(
            context => 
            {
                var existingDevices = context.Devices.Select(x => x.Id);
                var query = context.DeviceHistories.Where(x => !existingDevices.Contains(x.DeviceId));

                return BulkDeleteAsync(context, query, (int)_options.Value.BulkDeleteSize, cancellationToken);
            }, "deleted devices");
    }

    private Task<int> PurgeHistoryOlderThenGivenDaysAsync(int days, CancellationToken cancellationToken)
    {
        return ExecuteQueryAsync(
            context => 
            {
                // With days = 30 the cutoff is midnight of the provider's current date minus
                // thirty days, and only rows strictly before it are removed.
                var expireDate = _dateTimeProvider.DateTimeOffsetUtcNow.Date.AddDays(-days);
                var query = context.DeviceHistories.Where(x => x.HistoryTime < expireDate);

                return BulkDeleteAsync(context, query, (int)_options.Value.BulkDeleteSize, cancellationToken);
            }, "date");
    }

    private static async Task<int> BulkDeleteAsync(VALVOZAContext context, IQueryable<DeviceHistory> query, int bulkSize, CancellationToken cancellationToken)
    {
        var removedRows = 0;
        while (!cancellationToken.IsCancellationRequested)
        {
            // Ordering by Id makes each batch deterministic, and because the previous batch was
            // already saved, running the same query again yields the next rows.
            var bulkToDelete = query.OrderBy(x => x.Id).Take(bulkSize);
            // RemoveRange enumerates the query, loading the batch and marking it deleted; the
            // database changes only at SaveChangesAsync.
            context.DeviceHistories.RemoveRange(bulkToDelete);

            // delete the batch
            var deletedCount = await context.SaveChangesAsync(cancellationToken);
            removedRows += deletedCount;
            // A short batch means no matching rows remain; with bulkSize 1000 and 2500 matching
            // rows, the loop deletes 1000, 1000, then 500 and stops.
            if (deletedCount < bulkSize)
            {
                break;
            }

            await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken);
        }

        return removedRows;
    }

    private async Task<int> ExecuteQueryAsync(Func<VALVOZAContext, Task<int>> func, string description, bool measureTime = true)
    {
        ArgumentNullException.ThrowIfNull(func);

        Stopwatch? sw = measureTime ? Stopwatch.StartNew() : null;

        try
        {
            if (measureTime)
            {
                _logger.LogDebug("Starting purging device history...");
            }

            return await func(_databaseContext);
        }
        catch (Exception ex)
        {
            // Any failure, including cancellation thrown by SaveChangesAsync or Task.Delay, is
            // logged and reported as 0, even if earlier batches were already saved.
            _logger.LogError(ex, "Purging device history failed. Description: {Description}", description);

            return 0;
        }
        finally
        {
            if (sw != null)
            {
                sw.Stop();

                // The timer covers the whole batch loop including the one second pauses, so eleven
                // full batches exceed the ten second threshold from the pauses alone.
                if (sw.Elapsed > TimeSpan.FromSeconds(10))
                {
                    _logger.LogWarning("Purging device history by {Description} took longer than expected: {ElapsedTime}ms", description, sw.ElapsedMilliseconds);
                }
                else
                {
                    _logger.LogDebug("Stopped purging device history by {Description}: {ElapsedTime}ms", description, sw.ElapsedMilliseconds);
                }
            }
        }
    }
}
