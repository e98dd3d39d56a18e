/*
 * Runs one document read from start to end. It waits on a static semaphore shared by every
 * instance, opens a DI scope that holds a fresh scanner service, and passes that service's state
 * changes on to its own observable. It then picks the first available scanner, connects, reads and
 * disconnects. The read can be cancelled by the caller's token, by the token the semaphore wait
 * returns, or by application shutdown. The finally block releases the semaphore on every path,
 * including the early no-scanner return and exceptions.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Services;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Reactive.Subjects;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.AppServices;

public sealed class DocumentScannerAppService
{
    /// <summary>
    /// Static, so it serializes reads across all instances of this transient service, not per
    /// instance.
    /// </summary>
    private static readonly CancelSemaphore Semaphore = new();

    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IDocumentScannerProvider _documentScannerProvider;
    private readonly IHostApplicationLifetime _appLifetime;
    private readonly ILogger<DocumentScannerAppService> _logger;
    /// <summary>
    /// Receives the state changes passed on from each per-read scanner service, so subscribers to
    /// StateChanges keep one stream across many reads.
    /// </summary>
    private readonly Subject<ScannerState> _stateChangeSubject = new();

    public DocumentScannerAppService(
        IServiceScopeFactory scopeFactory,
        IDocumentScannerProvider documentScannerProvider,
        IHostApplicationLifetime appLifetime,
        ILogger<DocumentScannerAppService> logger)
    {
        _scopeFactory = scopeFactory;
        _documentScannerProvider = documentScannerProvider;
        _appLifetime = appLifetime;
        _logger = logger;
    }

    public IObservable<ScannerState> StateChanges => _stateChangeSubject;

    public async Task<DocumentScanResult> ReadDocumentAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("New request for scanning document...");
        var newRequestToken = await Semaphore.WaitAsync();
        _logger.LogTrace("Start document scanning...");
        try
        {
            // Any one of the three sources cancels both connect and read; the linked source is
            // disposed when the method returns.
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
                cancellationToken, newRequestToken, _appLifetime.ApplicationStopping);
            var combinedToken = linkedCts.Token;
            // Disposing the scope at method exit also disposes the transient disposables it
            // created, such as the device wrapper behind the scanner service.
            using var scope = _scopeFactory.CreateScope();
            var documentScannerService = scope.ServiceProvider.GetRequiredService<IDocumentScannerService>();
            // Passing on states stops when this subscription is disposed at method exit.
            using var _ = documentScannerService.StateChanges.Subscribe(_stateChangeSubject);

            _logger.LogDebug("Check if there is a scanner connected");
            var scannerNames = _documentScannerProvider.GetAvailableScannerNames();
            if (scannerNames.Count == 0)
            {
                _logger.LogInformation("No document scanner is connected");
                return DocumentScanResult.NoScannerConnected();
            }

            // With names ["A", "B"] the log shows "A, B" and scanner "A" is used.
            if (scannerNames.Count > 1)
            {
                _logger.LogInformation("There are more than one document scanner connected, " +
                    "we take the first one: {ScannerNames}", string.Join(", ", scannerNames));
            }

            _logger.LogInformation("Connecting to scanner {ScannerName}...", scannerNames[0]);
            await documentScannerService.ConnectAsync(scannerNames[0], combinedToken);

            _logger.LogInformation("Scanning document...");
            var scanDataFields = await documentScannerService.ReadDocumentAsync(combinedToken);

            _logger.LogInformation("Document scanned, disconnecting from scanner...");
            // Reached only when connect and read both succeed; an exception from either skips this
            // call.
            documentScannerService.Disconnect();

            return new DocumentScanResult
            {
                IsSuccessful = true,
                ScanData = scanDataFields,
            };
        }
        finally
        {
            Semaphore.Release();
        }
    }
}
