/*
 * Public scanner states, one for each phase from Disconnected through Analyzing.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Models;

public enum ScannerState
{
    Disconnected,
    Connecting,
    Connected,
    Scanning,
    Analyzing,
}
