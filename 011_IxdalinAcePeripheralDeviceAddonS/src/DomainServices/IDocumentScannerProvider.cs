/*
 * Declares one method that lists the names of the available scanners.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.DomainServices;

public interface IDocumentScannerProvider
{
    public List<string> GetAvailableScannerNames();
}
