/*
 * Internal commands: connecting and analyzing each have a start and a finish, while scanning has
 * only a start.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Models;

internal enum ScannerCommand
{
    Disconnect,
    StartConnect,
    FinishConnect,
    StartScan,
    StartAnalyze,
    FinishAnalyze,
}
