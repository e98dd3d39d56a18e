/*
 * Carries a document scan outcome: a required success flag, a failure reason, optional error text
 * and the list of extracted fields.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

public class DocumentScanResult
{
    public required bool IsSuccessful { get; init; }
    public DocumentScanFailureReason FailureReason { get; init; } 
    public string? ErrorMessage { get; init; }
    public List<ScanDataField>? ScanData { get; init; }

    public static DocumentScanResult NoScannerConnected() => new()
    {
        IsSuccessful = false,
        FailureReason = DocumentScanFailureReason.NoScannerConnected
    };
}

public enum DocumentScanFailureReason
{
    Unknown = 0,
    NoScannerConnected = 1,
    /// <summary>
    /// NotFound aliases NoScannerConnected; both have value 1 and compare equal.
    /// </summary>
    NotFound = NoScannerConnected
}
