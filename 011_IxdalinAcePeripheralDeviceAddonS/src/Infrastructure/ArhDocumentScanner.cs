/*
 * Adapts a Pr22 document reader device so it can connect by name, scan one page under white light,
 * and analyze that page into scan data fields through the parser. ScanAsync turns the device's
 * ScanFinished event into an awaitable page value and then stops the scan task. AnalyzeAsync reads
 * page 0 from the device, so it depends on a scan having run first. Each instance creates its own
 * device and closes it on Dispose.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;
using Microsoft.Extensions.Logging;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Infrastructure;

internal sealed class ArhDocumentScanner : IArhDocumentScanner, IDisposable
{
    private readonly ArhScannedDocumentParser _parser;
    private readonly ILogger<ArhDocumentScanner> _logger;
    private readonly Pr22.DocumentReaderDevice _device;
    private readonly IObservable<int> _scanFinishedObservable;

    public ArhDocumentScanner(ArhScannedDocumentParser parser, ILogger<ArhDocumentScanner> logger)
    {
        _parser = parser;
        _logger = logger;
        _device = new Pr22.DocumentReaderDevice();
        // FromEventPattern attaches the handler only while something is subscribed, and Select
        // keeps only the page value of each event.
        _scanFinishedObservable = Observable
            .FromEventPattern<EventHandler<Pr22.Events.PageEventArgs>, Pr22.Events.PageEventArgs>(
                x => _device.ScanFinished += x,
                x => _device.ScanFinished -= x
            )
            .Select(x => x.EventArgs.Page);
    }

    public Task ConnectAsync(string scannerName, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(scannerName);

        _logger.LogTrace("ARH Scanner connecting to scanner {ScannerName}...", scannerName);
        // Cancellation is checked only here; UseDevice runs synchronously and never sees the
        // token.
        cancellationToken.ThrowIfCancellationRequested();

        _device.UseDevice(scannerName);

        _logger.LogTrace("ARH Scanner connected to scanner {ScannerName}", scannerName);
        return Task.CompletedTask;
    }

    public async Task ScanAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("Start scanning with ARH Scanner...");
        cancellationToken.ThrowIfCancellationRequested();

        // Connecting Replay before StartScanning records an event raised before FirstAsync
        // subscribes, so a fast scan is not missed; disposing the connection at method end
        // detaches the handler.
        var scanFinished = _scanFinishedObservable.Replay();
        using var _ = scanFinished.Connect();

        var scanTask = new Pr22.Task.DocScannerTask();
        scanTask.Add(Pr22.Imaging.Light.White);
        Pr22.Task.TaskControl? scanTaskControl = _device.Scanner.StartScanning(scanTask, Pr22.Imaging.PagePosition.First);
        try
        {
            // Completes with the first page value, or is cancelled by the token; in both cases
            // finally stops the scan task.
            var pageIndex = await scanFinished.FirstAsync().ToTask(cancellationToken);
            _logger.LogTrace("Scanned page {PageIndex} with ARH Scanner, stopping scan task...", pageIndex);
        }
        finally
        {
            // Stop and Wait block, so they run on the thread pool while the caller awaits them.
            await Task.Run(() =>
            {
                scanTaskControl?.Stop();
                scanTaskControl?.Wait();
                scanTaskControl = null;
            });
        }

        _logger.LogTrace("Scan completed, task stopped");
    }

    public Task<List<ScanDataField>> AnalyzeAsync(CancellationToken cancellationToken)
    {
        _logger.LogTrace("Start analyzing scanned document with ARH Scanner..");
        cancellationToken.ThrowIfCancellationRequested();

        var analyzeTask = new Pr22.Task.EngineTask();
        analyzeTask.Add(Pr22.Processing.FieldSource.Mrz, Pr22.Processing.FieldId.All);
        analyzeTask.Add(Pr22.Processing.FieldSource.Viz, Pr22.Processing.FieldId.All);
        analyzeTask.Add(Pr22.Processing.FieldSource.Barcode, Pr22.Processing.FieldId.All);
        // Analyzes the first page synchronously, requesting all MRZ, VIZ and barcode fields;
        // cancellation is not observed after the check above.
        var document = _device.Scanner.GetPage(0).Analyze(analyzeTask);

        _logger.LogTrace("Document analyzed, parsing document...");
        var scanDataFields = _parser.ParseDocument(document);
        _logger.LogTrace("Document parsed successfully");

        return Task.FromResult(scanDataFields);
    }

    public void Dispose()
    {
        _device?.Close();
        _device?.Dispose();
    }
}
