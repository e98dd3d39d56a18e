namespace Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;

public interface ISignatureServiceFactory
{
    /// <summary>
    /// The first available signature pad, or null when there is none.
    /// </summary>
    ISignatureService? GetService();
}
