namespace Ixdalin.Ace.PeripheralDeviceAddon.Scanner.Interfaces
{
    /// <summary>
    /// Hands out an IScannerService without the caller choosing which implementation.
    /// </summary>
    public interface IScannerServiceFactory
    {
        IScannerService GetService();
    }
}
