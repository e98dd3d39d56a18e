/*
 * Mutable card data filled by both reader services and turned into the ScannedCard contract by
 * padding its strings. CodeData falls back to CodeData2 when unset or empty.
 */
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

[Serializable]
public sealed class Card
{
    private string? _codeData;

    public Card()
    {
    }

    public Card(
        string cardNumber,
        string codeData,
        string codeData2,
        CardType cardType,
        CardVariation cardVariation,
        int codeLength)
    {
        CardNumber = cardNumber;
        CodeData = codeData;
        CodeData2 = codeData2;
        CardType = cardType;
        CardVariation = cardVariation;
        CodeLength = codeLength;
    }

    public string? CardNumber { get; set; }

    public string? CodeData
    {
        get => !string.IsNullOrEmpty(_codeData) ? _codeData : CodeData2;
        set => _codeData = value;
    }

    public string? CodeData2 { get; set; }

    public CardType CardType { get; set; }

    public CardVariation CardVariation { get; set; }

    public int CodeLength { get; set; }

    public ScannedCard ToContract()
    {
        // An empty CodeData2 becomes null rather than 16 zeros; CardNumber and CodeData are padded
        // to 12 and 16 characters, and a null in either throws NullReferenceException.
        string? codeData2 = string.IsNullOrEmpty(CodeData2) ? null : CodeData2.PadLeft(16, '0');
        return new ScannedCard
        {
            CardNumber = CardNumber!.PadLeft(12, '0'),
            CodeData = CodeData!.PadLeft(16, '0'),
            CodeData2 = codeData2,
            CardType = (int)CardType,
            CardVariation = (int)CardVariation,
            CodeLength = CodeLength
        };
    }
}
