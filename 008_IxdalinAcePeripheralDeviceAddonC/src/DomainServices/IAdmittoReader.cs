/*
 * Disposable reader, initialized on a named port, that reads code data as a string.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal interface IAdmittoReader : IDisposable
{
    public bool IsInitialized { get; }

    public void Initialize(string portName);

    public Task<string> ReadCodeDataAsync(CancellationToken cancellationToken);
}
