/*
 * Card technologies a card can be classed as; CardType_Unknown is zero, the default value.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

public enum CardType
{
    CardType_Unknown,
    CardType_MifareClassic,
    CardType_MifareDesfire,
    CardType_LegicPrime,
    CardType_LegicAdvant,
    CardType_IClass,
    CardType_HIDProx,
    CardType_EM,
    CardType_Hitag,
}
