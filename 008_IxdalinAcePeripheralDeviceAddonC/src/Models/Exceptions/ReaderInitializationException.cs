/*
 * Signals reader setup failure; as an InvalidOperationException, handlers for that base type catch
 * it too.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Models.Exceptions;

internal sealed class ReaderInitializationException : InvalidOperationException
{
    public ReaderInitializationException(string message) : base(message)
    {
    }
}
