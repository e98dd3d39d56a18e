/*
 * Drives one scanner through connect, scan and analyze with a Stateless state machine, and
 * publishes each transition's destination state on StateChanges. ConnectAsync must succeed before
 * ReadDocumentAsync, because StartScan is permitted only from Connected. ReadDocumentAsync creates
 * a completion source and fires the parameterized StartScan trigger. The Scanning entry action
 * scans and fires StartAnalyze. The Analyzing entry action fills the completion source and fires
 * FinishAnalyze. A successful read goes Disconnected, Connecting, Connected, Scanning, Analyzing,
 * back to Connected, and Disconnect then returns to Disconnected.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Models;
using Microsoft.Extensions.Logging;
using Stateless;
using System.Reactive.Subjects;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;

internal sealed class ArhDocumentScannerService : IDocumentScannerService
{
    private readonly IArhDocumentScanner _scanner;
    private readonly ILogger<ArhDocumentScannerService> _logger;
    /// <summary>
    /// Stateless rejects triggers not permitted for the current state, so each state accepts only
    /// the commands configured below.
    /// </summary>
    private readonly StateMachine<ScannerState, ScannerCommand> _stateMachine;
    /// <summary>
    /// Parameterized triggers carry the read's cancellation token into the entry actions, which run
    /// only when the state is entered through that trigger.
    /// </summary>
    private readonly StateMachine<ScannerState, ScannerCommand>.TriggerWithParameters<CancellationToken> _startScanTrigger;
    private readonly StateMachine<ScannerState, ScannerCommand>.TriggerWithParameters<CancellationToken> _startAnalyzeTrigger;
    private readonly Subject<ScannerState> _stateChangeSubject = new();
    /// <summary>
    /// Created anew on each read; only the Analyzing entry action completes it, with the result or
    /// the exception, which is how scan data reaches ReadDocumentAsync.
    /// </summary>
    private TaskCompletionSource<List<ScanDataField>>? _scanDataCompletionSource;

    public ArhDocumentScannerService(IArhDocumentScanner scanner, ILogger<ArhDocumentScannerService> logger)
    {
        _scanner = scanner;
        _logger = logger;

        _stateMachine = new StateMachine<ScannerState, ScannerCommand>(ScannerState.Disconnected);
        _stateMachine.OnTransitioned(transition =>
        {
            _logger.LogDebug(
                "Document scanner triggers {Trigger} and changed state from {From} to {To}",
                transition.Trigger, transition.Source, transition.Destination);
            // Every transition reaches subscribers, including the fall back to Disconnected after
            // a failure.
            _stateChangeSubject.OnNext(transition.Destination);
        });

        _startScanTrigger = _stateMachine.SetTriggerParameters<CancellationToken>(ScannerCommand.StartScan);
        _startAnalyzeTrigger = _stateMachine.SetTriggerParameters<CancellationToken>(ScannerCommand.StartAnalyze);

        _stateMachine.Configure(ScannerState.Disconnected)
            .Permit(ScannerCommand.StartConnect, ScannerState.Connecting);

        _stateMachine.Configure(ScannerState.Connecting)
            .Permit(ScannerCommand.FinishConnect, ScannerState.Connected)
            .Permit(ScannerCommand.Disconnect, ScannerState.Disconnected);

        _stateMachine.Configure(ScannerState.Connected)
            .Permit(ScannerCommand.StartScan, ScannerState.Scanning)
            .Permit(ScannerCommand.Disconnect, ScannerState.Disconnected);

        _stateMachine.Configure(ScannerState.Scanning)
            .OnEntryFromAsync(_startScanTrigger, OnStartScanning)
            .Permit(ScannerCommand.StartAnalyze, ScannerState.Analyzing)
            .Permit(ScannerCommand.Disconnect, ScannerState.Disconnected);

        _stateMachine.Configure(ScannerState.Analyzing)
            .OnEntryFromAsync(_startAnalyzeTrigger, OnStartAnalyzing)
            .Permit(ScannerCommand.FinishAnalyze, ScannerState.Connected)
            .Permit(ScannerCommand.Disconnect, ScannerState.Disconnected);
    }

    public IObservable<ScannerState> StateChanges => _stateChangeSubject;

    public async Task ConnectAsync(string scannerName, CancellationToken cancellationToken)
    {
        try
        {
            await _stateMachine.FireAsync(ScannerCommand.StartConnect);
            _logger.LogDebug("Connecting to scanner {ScannerName}", scannerName);
            await _scanner.ConnectAsync(scannerName, cancellationToken);
            _logger.LogDebug("Connected to scanner {ScannerName}", scannerName);
            await _stateMachine.FireAsync(ScannerCommand.FinishConnect);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while connecting to scanner {ScannerName}", scannerName);
            // Returns the machine to Disconnected so a later attempt can fire StartConnect again,
            // then rethrows the original exception.
            await _stateMachine.FireAsync(ScannerCommand.Disconnect);
            throw;
        }
    }

    public async Task<List<ScanDataField>> ReadDocumentAsync(CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogDebug("Start reading document");
            _scanDataCompletionSource = new TaskCompletionSource<List<ScanDataField>>();
            await _stateMachine.FireAsync(_startScanTrigger, cancellationToken);
            // Completes only once the Analyzing entry action sets a result or exception; a failure
            // in the scan step does not touch this source.
            var result = await _scanDataCompletionSource.Task;
            _logger.LogDebug("Finished reading document");
            return result;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while reading document");
            throw;
        }
    }

    public void Disconnect()
    {
        // Disconnected permits no Disconnect trigger, so firing it there would throw; this check
        // lets repeated calls return quietly.
        if (_stateMachine.IsInState(ScannerState.Disconnected))
        {
            return;
        }

        _stateMachine.Fire(ScannerCommand.Disconnect);
    }

    private async Task OnStartScanning(CancellationToken cancellationToken)
    {
        try
        {
            await _scanner.ScanAsync(cancellationToken);
            // Passing the same token on lets the analyze step observe cancellation of the read.
            await _stateMachine.FireAsync(_startAnalyzeTrigger, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while scanning document");
            throw;
        }
    }

    private async Task OnStartAnalyzing(CancellationToken cancellationToken)
    {
        try
        {
            var scanData = await _scanner.AnalyzeAsync(cancellationToken);
            // The result is set before FinishAnalyze moves the machine back to Connected.
            _scanDataCompletionSource!.SetResult(scanData);
            await _stateMachine.FireAsync(ScannerCommand.FinishAnalyze);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while analyzing document");
            _scanDataCompletionSource!.SetException(ex);
            throw;
        }
    }
}
