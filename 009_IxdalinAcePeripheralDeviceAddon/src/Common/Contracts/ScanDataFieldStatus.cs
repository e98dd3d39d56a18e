namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

/// <summary>
/// Values are grouped by hundreds: below 100 fine, 100 to 199 warnings, 200 and up errors.
/// </summary>
public enum ScanDataFieldStatus
{
    /// <summary>
    ///     OK.
    /// </summary>
    Ok = 0,

    /// <summary>
    ///     No checksum available.
    /// </summary>
    NoChecksum = 1,
    /// <summary>
    /// Start of the warning range; keep new warnings below 200.
    /// </summary>
    Warning = 100,

    /// <summary>
    ///     Data integrity not possible.
    /// </summary>
    DataIntegrity = 101,

    /// <summary>
    ///     No OCR possible (OCR extended mode only).
    /// </summary>
    OCRWarning = 102,
    /// <summary>
    /// Start of the error range; keep new errors at 200 or above.
    /// </summary>
    Error = 200,

    /// <summary>
    ///     Invalid character (encoding error or missing support for chars in MRZ).
    /// </summary>
    InvalidChar = 201,

    /// <summary>
    ///     Checksum check failed.
    /// </summary>
    InvalidChecksum = 202,
    /// <summary>
    /// Last error code; values are part of the contract, so do not renumber.
    /// </summary>
    ChecksumError = 203
}
