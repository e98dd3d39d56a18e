/*
 * Pairs one extracted document field's id with its check status and text value.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

public class ScanDataField
{
    public required ScanDataFieldId FieldId { get; init; }
    public required ScanDataFieldStatus Status { get; init; }
    public required string Value { get; init; }
}
