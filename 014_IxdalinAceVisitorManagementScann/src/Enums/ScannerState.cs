/*
 * Names the scanner states reported through the state-change callback that IScannerService.Connect
 * takes.
 */
namespace Ixdalin.Ace.VisitorManagement.Scanner.Enums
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
