/*
 * Card variations; CardVariations_Unknown is zero, the enum's default value.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

public enum CardVariation
{
    CardVariations_Unknown,
    CardVariations_CSN,
    CardVariations_IXDALIN
}
