/*
 * Per-reader contract; CardAppService reads only from services that are configured and report
 * availability.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal interface ICardReaderService
{
    public bool IsConfigured { get; }

    public bool CheckAvailability();

    public Task<Models.Card?> ReadCardAsync(CancellationToken cancellationToken);
}
