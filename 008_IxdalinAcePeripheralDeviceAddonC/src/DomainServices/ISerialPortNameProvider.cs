/*
 * Supplies serial port names as a string array.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal interface ISerialPortNameProvider
{
    public string[] GetPortNames();
}
