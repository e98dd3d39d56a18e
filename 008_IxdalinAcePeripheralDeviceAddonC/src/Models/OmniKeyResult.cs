/*
 * Immutable result of one OmniKey read; when IsSuccessful is false, OmniKeyReaderService ignores
 * the other fields and retries.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

internal struct OmniKeyResult
{
    public bool IsSuccessful { get; init; }

    public ulong CardNumber { get; init; }

    public ulong Facility { get; init; }

    public CardType CardType { get; init; }

    public CardVariation CardVariation { get; init; }

    public int CardDataSize { get; init; }
}
