/*
 * Lists the serial port names currently present on the machine by delegating to
 * SerialPort.GetPortNames.
 */
using System.IO.Ports;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Infrastructure;

internal sealed class SerialPortNameProvider : ISerialPortNameProvider
{
    public string[] GetPortNames() => SerialPort.GetPortNames();
}
