/*
 * Holds one field read from a scan: its position, field identifier, value and status.
 */
using Pr22.Processing;


namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Common
{
    public class ScanData
    {
        public int Index { get; set; }
        public FieldId FieldId { get; set; }
        public object? Value { get; set; }
        public Status Status { get; set; }
    }
}
