/*
 * Lists scanner names by asking the Pr22 device library which document readers are available.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Infrastructure;

internal sealed class ArhDocumentScannerProvider : IDocumentScannerProvider
{
    public List<string> GetAvailableScannerNames()
    {
        return Pr22.DocumentReaderDevice.GetDeviceList();
    }
}
