/*
 * Declares a factory whose GetService call supplies an ISignatureService implementation.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Interfaces;

public interface ISignatureServiceFactory
{
    ISignatureService GetService();
}
