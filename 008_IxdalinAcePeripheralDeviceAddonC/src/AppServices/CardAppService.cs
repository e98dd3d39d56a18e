/*
 * Reads a card by starting a read on each card reader service that is configured and reports
 * availability, then returning the first card a reader yields. Each call runs inside a static
 * CancelSemaphore shared by all instances, whose wait supplies a token that is linked with the
 * caller's token, a local source and application shutdown. After a result, the local source is
 * cancelled and the remaining reads are awaited, so the scope is disposed only once the readers
 * have finished.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models.Exceptions;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.AppServices;

public sealed class CardAppService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IHostApplicationLifetime _appLifetime;
    private readonly ILogger<CardAppService> _logger;

    private static readonly CancelSemaphore Semaphore = new();

    public CardAppService(
        IServiceScopeFactory scopeFactory,
        IHostApplicationLifetime appLifetime,
        ILogger<CardAppService> logger)
    {
        _scopeFactory = scopeFactory;
        _appLifetime = appLifetime;
        _logger = logger;
    }

    public async Task<CardScanResult> ReadCardAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("New request for reading card...");

        var cancelToken = await Semaphore.WaitAsync();

        try
        {
            // Cancelled by CancelReadTasksAsync to stop readers still running once a result is
            // chosen.
            var cts = new CancellationTokenSource();

            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
                cancellationToken,
                cancelToken,
                cts.Token,
                _appLifetime.ApplicationStopping);
            var combinedToken = linkedCts.Token;

            // Disposed at the end of the method, after CancelReadTasksAsync has awaited every
            // remaining read.
            using var scope = _scopeFactory.CreateScope();

            var cardReaderServices = scope.ServiceProvider.GetServices<ICardReaderService>();

            // ToList starts each read exactly once; WaitForCardAsync then removes finished tasks
            // from this list, so CancelReadTasksAsync awaits only those still pending.
            var readTasks = cardReaderServices
                .Where(cardReaderService => cardReaderService.IsConfigured)
                .Where(cardReaderService => cardReaderService.CheckAvailability())
                .Select(cardReaderService => cardReaderService.ReadCardAsync(combinedToken))
                .ToList();

            // No reader is both configured and available.
            if (readTasks.Count == 0)
            {
                return CardScanResult.NoReaderConnected();
            }

            var card = await WaitForCardAsync(readTasks);

            if (card is null)
            {
                _logger.LogDebug("No card could be read");
            }
            else
            {
                _logger.LogDebug("Card received. CardNumber: {CardNumber}", card.CardNumber);
            }

            await CancelReadTasksAsync(cts, readTasks);

            _logger.LogTrace("All read tasks completed");

            // FailureReason is NoFailure even when no card was read; only IsSuccessful is false in
            // that case.
            return new CardScanResult
            {
                IsSuccessful = card is not null,
                FailureReason = CardScanFailureReason.NoFailure,
                Card = card?.ToContract(),
            };
        }
        finally
        {
            Semaphore.Release();
        }
    }

    /// <summary>
    /// The first read to complete without an exception decides the result, even when it returns
    /// null. For example, if reader A returns null before reader B finds a card, null is returned.
    /// Faulted reads are logged and the next one to finish is awaited, and the method returns null
    /// once every read has faulted.
    /// </summary>
    private async Task<Models.Card?> WaitForCardAsync(ICollection<Task<Models.Card?>> readTasks)
    {
        while (readTasks.Count > 0)
        {
            var finishedTask = await Task.WhenAny(readTasks);

            readTasks.Remove(finishedTask);

            try
            {
                return await finishedTask;
            }
            catch (ReaderInitializationException exception)
            {
                _logger.LogTrace(exception, "Initialization of reader failed");
            }
            catch (Exception exception)
            {
                _logger.LogInformation(exception, "Scanning card reader finished");
            }
        }

        return null;
    }

    /// <summary>
    /// Only TaskCanceledException is swallowed; any other exception from a pending read propagates
    /// to ReadCardAsync.
    /// </summary>
    private static async Task CancelReadTasksAsync(
        CancellationTokenSource cts,
        IEnumerable<Task<Models.Card?>> readTasks)
    {
        cts.Cancel();

        try
        {
            await Task.WhenAll(readTasks);
        }
        catch (TaskCanceledException)
        {
        }
    }
}
