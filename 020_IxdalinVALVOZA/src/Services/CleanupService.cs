/*
 * Periodically purges old device history and applies the backup retention policy, then sleeps for
 * the configured interval. Each step resolves its service in a new Autofac scope, which is
 * disposed when the step ends. Retention results become BackupDeleted events for successes and
 * BackupDeletionFailed events for failures, published through MediatR.
 */
using Autofac;
using Ixdalin.VALVOZA.Application.DeviceHistories.Services;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Models;
using MediatR;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Services;

internal sealed class CleanupService : BackgroundService
{
    private readonly ILogger<CleanupService> _logger;
    private readonly IOptionsSnapshot<DeviceHistoryOptions> _historyOptions;
    private readonly ILifetimeScope _lifetimeScope;
    private readonly IMediator _mediator;
    private readonly IOptionsSnapshot<CleanupOptions> _cleanupOptions;

    public CleanupService(
        ILogger<CleanupService> logger,
        IOptionsSnapshot<DeviceHistoryOptions> historyOptions,
        ILifetimeScope lifetimeScope,
        IMediator mediator,
        IOptionsSnapshot<CleanupOptions> cleanupOptions)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _historyOptions = historyOptions ?? throw new ArgumentNullException(nameof(historyOptions));
        _lifetimeScope = lifetimeScope ?? throw new ArgumentNullException(nameof(lifetimeScope));
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
        _cleanupOptions = cleanupOptions ?? throw new ArgumentNullException(nameof(cleanupOptions));
    }

    /// <summary>
    /// Task.Yield hands control back to the host before the first purge runs.
    /// </summary>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        await Task.Yield();
        while (!stoppingToken.IsCancellationRequested)
        {
            try
            {
                // The purge runs before retention on every pass. If the purge throws, retention
                // and the interval delay are skipped for that pass.
                await PurgeHistoryAsync(stoppingToken);

                await ApplyRetentionPolicyAsync(stoppingToken);

                await Task.Delay(
                    TimeSpan.FromMinutes(_cleanupOptions.Value.ExpireIntervalInMinutes), stoppingToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is logged here, and the while condition then ends the loop when the
                // stopping token caused it.
                _logger.LogInformation("Cleanup background task is stopping.");
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Cleanup background task failed.");
                // After a failure, the loop waits a fixed five minutes instead of the configured
                // interval, then retries both steps.
                await Task.Delay(TimeSpan.FromMinutes(5), stoppingToken);
            }
        }
    }

    private async Task PurgeHistoryAsync(CancellationToken cancellationToken)
    {
        // The retention period is read from options on each pass.
        var retainInDays = (int)_historyOptions.Value.HistoryRetainInDays;

        await using var scope = _lifetimeScope.BeginLifetimeScope();

        var service = scope.Resolve<IDeviceHistoryPurgingService>();

        await service.PurgeHistoryAsync(retainInDays, cancellationToken);
    }

    private async Task ApplyRetentionPolicyAsync(CancellationToken cancellationToken)
    {
        await using var scope = _lifetimeScope.BeginLifetimeScope();

        var service = scope.Resolve<IBackupService>();

        var results = await service.ApplyRetentionPolicyAsync(cancellationToken);

        // A result whose Value is null counts as a deleted backup named by its Key. All successes
        // are published before any failure.
        foreach (var item in results.Where(x => x.Value == null))
        {
            await _mediator.Publish(new BackupDeletedDomainEvent(item.Key, null, false), cancellationToken);
        }

        foreach (var item in results.Where(x => x.Value != null))
        {
            // The filter above leaves Value non-null here, so the fallback only gives the event a
            // non-null exception type.
            await _mediator.Publish(new BackupDeletionFailedDomainEvent(item.Key, item.Value ?? new Exception(), null, false), cancellationToken);
        }
    }
}
