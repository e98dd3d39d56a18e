/*
 * Names the scanner states, which are reported through the state-change callback passed to
 * Connect.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Enums
{
    public enum ScannerState
    {
        None,
        Connected,
        Waiting,
        Scanning,
        ScanFinished,
        Analyzing,
        Error,
        Disconnected,
        NotFound
    }
}
