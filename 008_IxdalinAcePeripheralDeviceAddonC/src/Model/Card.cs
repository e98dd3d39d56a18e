/*
 * Serializable card record that the reader services fill and pass to their callbacks. Reading
 * CodeData returns its own value unless that is null or empty, in which case it returns CodeData2,
 * so readers that set only CodeData2 still expose a code.
 */
using System;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.Model;

[Serializable]
public class Card
{
    public string CardNumber { get; set; }
    private string _codeData;
    public string CodeData { get => !string.IsNullOrEmpty(_codeData) ? _codeData : CodeData2; set => _codeData = value; }

    public string CodeData2 { get; set; }
    public string CardType { get; set; }
    public string CardVariation { get; set; }
    public int CodeLength { get; set; }

    public Card() { }

    public Card(string cardNumber, string codeData, string codeData2, string cardType, string cardVariation, int codeLength)
    {
        CardNumber = cardNumber;
        CodeData = codeData;
        CodeData2 = codeData2;
        CardType = cardType;
        CardVariation = cardVariation;
        CodeLength = codeLength;
    }
}
