/*
 * Disposable reader whose Initialize reports success, then reads code data into an OmniKeyResult
 * under a timeout and cancellation.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal interface IOmniKeyReader : IDisposable
{
    public bool IsInitialized { get; }

    public bool Initialize();

    public Task<OmniKeyResult> ReadCodeDataAsync(TimeSpan timeout, CancellationToken cancellationToken);
}
