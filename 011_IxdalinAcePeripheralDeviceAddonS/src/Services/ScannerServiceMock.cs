using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Common;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Enums;
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Services;

/// <summary>
/// Simulated passport scanner (DevicesMock:Scanner), no hardware involved: it lists one scanner and every scan
/// reads the ICAO 9303 specimen passport (MRZ and VIZ fields, a small face image) with a random document number.
/// It serves the document scan as scanner provider and scanner, and the callback-style scanner service.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class ScannerServiceMock : IScannerService<ScannerServiceMock>, IDocumentScannerProvider, IArhDocumentScanner
{
    public const string ScannerName = "Document scanner mock";

    private const string FaceJpeg =
        "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDABALDA4MChAODQ4SERATGCgaGBYWGDEjJR0oOjM9PDkzODdASFxOQERXRTc4UG1RV19iZ2hnPk1xeXBkeFxlZ2P/" +
        "2wBDARESEhgVGC8aGi9jQjhCY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2NjY2P/wAARCAAgABgDASIAAhEBAxEB/8QA" +
        "GQAAAgMBAAAAAAAAAAAAAAAAAAUCBAYD/8QAKRAAAQMCBAQHAQAAAAAAAAAAAQACEQMEBRIxYQYUIVETFSJBVHGj0f/EABUBAQEAAAAAAAAAAAAAAAAAAAID" +
        "/8QAGREBAAMBAQAAAAAAAAAAAAAAAQACETEh/9oADAMBAAIRAxEAPwDbEgAkmANSVTOI0g6A15HeF0viRaPiesCR9pQheyOEpWo9j5j2vaHNMtOhQqmGEm3c" +
        "DMB3RCY6bAmOSzWpirScw+4So2VwHRkncEQocR39zY8ty1XJnzZvSDMR3G6Sef4n8n82/wAQsC+xVU5NjbUfAohmp1J3QkXD2J3l7fPp3NbOwUy4DKB1kdhu" +
        "hM55C9n/2Q==";

    private static readonly TimeSpan ScanTime = TimeSpan.FromMilliseconds(200);

    private readonly ILogger<ScannerServiceMock> _logger;
    private string _connectedScanner;
    private string _connectionId;
    private Action<ScannerState> _onStateChanged;
    private Action<List<ScanData>> _onAnalyzeResult;

    public ScannerServiceMock(ILogger<ScannerServiceMock> logger)
    {
        _logger = logger;
    }

    public List<string> GetAvailableScannerNames() => new() { ScannerName };

    public Task ConnectAsync(string scannerName, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        if (scannerName != ScannerName)
        {
            throw new InvalidOperationException($"There is no scanner named {scannerName}");
        }

        _connectedScanner = scannerName;
        return Task.CompletedTask;
    }

    public Task ScanAsync(CancellationToken cancellationToken)
    {
        if (_connectedScanner is null)
        {
            throw new InvalidOperationException("The scanner is not connected");
        }

        _logger.LogInformation("[ScannerMock] Scanning document...");
        return Task.Delay(ScanTime, cancellationToken);
    }

    public Task<List<ScanDataField>> AnalyzeAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult(ReadSpecimen());
    }

    public void Dispose() => _connectedScanner = null;

    public ResultModel Availability() => ResultModel.SuccessResult();

    public ResultModel Connect(string connectionId, Action<ScannerState> onStateChanged,
        Action<List<ScanData>> onAnalyzeResult, Action<string> onErrorResult)
    {
        _connectionId = connectionId;
        _onStateChanged = onStateChanged;
        _onAnalyzeResult = onAnalyzeResult;
        onStateChanged?.Invoke(ScannerState.Connected);
        return ResultModel.SuccessResult();
    }

    /// <summary>
    /// One scan per connection, as with the hardware: the result ends the session.
    /// </summary>
    public ResultModel Start(string connectionId)
    {
        if (_connectionId != connectionId)
        {
            return ResultModel.FailureResult("The scanner is not connected.");
        }

        var onStateChanged = _onStateChanged;
        var onAnalyzeResult = _onAnalyzeResult;
        onStateChanged?.Invoke(ScannerState.Scanning);
        _ = Task.Run(async () =>
        {
            await Task.Delay(ScanTime);
            onStateChanged?.Invoke(ScannerState.ScanFinished);
            onStateChanged?.Invoke(ScannerState.Analyzing);
            var scanData = ReadSpecimen()
                .Select((field, index) => new ScanData
                {
                    Index = index,
                    FieldId = (Pr22.Processing.FieldId)field.FieldId,
                    Value = field.Value,
                    Status = (Pr22.Processing.Status)field.Status,
                })
                .ToList();
            onAnalyzeResult?.Invoke(scanData);
            Disconnect(connectionId);
        });

        return ResultModel.SuccessResult();
    }

    public ResultModel Disconnect(string connectionId)
    {
        if (_connectionId == null || _connectionId != connectionId)
        {
            return ResultModel.FailureResult("The scanner is not connected.");
        }

        _onStateChanged?.Invoke(ScannerState.Disconnected);
        _connectionId = null;
        _onStateChanged = null;
        _onAnalyzeResult = null;
        return ResultModel.SuccessResult();
    }

    private static List<ScanDataField> ReadSpecimen()
    {
        var documentNumber = $"L{Random.Shared.Next(10_000_000, 100_000_000)}";
        return new List<ScanDataField>
        {
            Field(ScanDataFieldId.Composite1, "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<"),
            Field(ScanDataFieldId.Composite2, $"{documentNumber}<UTO7408122F1204159ZE184226B<<<<<10"),
            Field(ScanDataFieldId.Type, "P"),
            Field(ScanDataFieldId.IssueCountry, "UTO"),
            Field(ScanDataFieldId.Surname, "ERIKSSON"),
            Field(ScanDataFieldId.Givenname, "ANNA MARIA"),
            Field(ScanDataFieldId.DocumentNumber, documentNumber),
            Field(ScanDataFieldId.Nationality, "UTO"),
            Field(ScanDataFieldId.BirthDate, new DateTime(1974, 8, 12).ToString("O")),
            Field(ScanDataFieldId.Sex, "F"),
            Field(ScanDataFieldId.ExpiryDate, new DateTime(2012, 4, 15).ToString("O")),
            Field(ScanDataFieldId.Face, FaceJpeg),
        };
    }

    private static ScanDataField Field(ScanDataFieldId fieldId, string value) =>
        new() { FieldId = fieldId, Status = ScanDataFieldStatus.Ok, Value = value };
}
