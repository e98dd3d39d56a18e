/*
 * Runs a hosted background loop that periodically purges old device history. Each pass opens a new
 * Autofac lifetime scope, resolves the purging service, purges entries beyond the configured
 * retention in days, and then waits the configured interval. A failed pass is logged and retried
 * after a fixed five-minute pause, and cancellation ends the loop.
 */
using Autofac;
using Ixdalin.VALVOZA.Application.DeviceHistories.Services;
using Ixdalin.VALVOZA.Models;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Services;

internal sealed class DeviceHistoryCleanupService : BackgroundService
{
    private readonly ILogger<DeviceHistoryCleanupService> _logger;
    private readonly IOptionsSnapshot<DeviceHistoryOptions> _options;
    private readonly ILifetimeScope _lifetimeScope;

    public DeviceHistoryCleanupService(ILogger<DeviceHistoryCleanupService> logger,
                                       IOptionsSnapshot<DeviceHistoryOptions> options,
                                       ILifetimeScope lifetimeScope)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _options = options ?? throw new ArgumentNullException(nameof(options));
        _lifetimeScope = lifetimeScope ?? throw new ArgumentNullException(nameof(lifetimeScope));
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Yielding first lets host startup continue instead of waiting for the first purge to run
        // synchronously.
        await Task.Yield();

        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                await PurgeHistoryAsync(stoppingToken);

                // The wait happens only after a successful purge, and the interval is reread from
                // options on every pass.
                await Task.Delay(TimeSpan.FromMinutes(_options.Value.ExpireIntervalInMinutes), stoppingToken);
            }
            catch (OperationCanceledException)
            {
                // After cancellation is caught, the loop condition sees the stop request and
                // exits.
                _logger.LogDebug("Device history cleanup background task is stopping.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to purge history");

                // A fixed back-off, so a persistent failure is retried every five minutes instead
                // of in a tight loop.
                await Task.Delay(TimeSpan.FromMinutes(5), stoppingToken);
            }
        }
    }

    private async Task PurgeHistoryAsync(CancellationToken cancellationToken)
    {
        // The retention setting is converted to whole days with an int cast before it is passed
        // on.
        var durationInDays = (int)_options.Value.HistoryRetainInDays;

        // A fresh scope per pass gives the purging service new scoped dependencies and disposes
        // them once the pass ends.
        await using var scope = _lifetimeScope.BeginLifetimeScope();
        var purgingService = scope.Resolve<IDeviceHistoryPurgingService>();

        await purgingService.PurgeHistoryAsync(durationInDays, cancellationToken);
    }
}
