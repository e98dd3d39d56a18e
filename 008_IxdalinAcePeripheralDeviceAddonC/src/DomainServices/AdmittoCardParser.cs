/*
 * Turns one text record from the Admitto reader into a Card: the first two characters choose the
 * chip type, characters 21–22 choose the variation, and the variation decides which fixed-position
 * fields are read and how they are converted. ParseCardData checks the length and both selectors,
 * then either calls ParseIxdalinCode or builds the CSN result itself; both paths take the serial
 * characters from GetSerialNumber. An unknown selector or too-short input ends in
 * NotSupportedException, never in a partly filled card.
 */
using System.Globalization;
using Ixdalin.Ace.PeripheralDeviceAddon.Card.Models;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Card.DomainServices;

internal static class AdmittoCardParser
{
    private const string MifareClassicIdentifier = "MC";
    private const string MifareDesfireIdentifier = "D1";
    private const string IxdalinCodeIdentifier = "BC";
    private const string CardSerialNumberIdentifier = "CS";

    public static Models.Card ParseCardData(string cardData)
    {
        ArgumentNullException.ThrowIfNull(cardData);
        // 24 characters is enough for every slice the CSN path takes: the variation at 21–22 and a
        // serial that ends at index 20.
        if (cardData.Length < 24)
        {
            throw new NotSupportedException(
                $"Parsing Admitto card failed as the provided card data is too short (only {cardData.Length} chars)");
        }

        var cardNumberSpan = cardData.AsSpan();

        CardType cardType = cardNumberSpan[..2].ToString() switch
        {
            MifareClassicIdentifier => CardType.CardType_MifareClassic,
            MifareDesfireIdentifier => CardType.CardType_MifareDesfire,
            _ => throw new NotSupportedException(
                $"Parsing Admitto card for card type {cardNumberSpan[..2]} is not supported"),
        };

        var cardVariationChars = cardNumberSpan.Slice(21, 2);
        CardVariation cardVariation = cardVariationChars.ToString() switch
        {
            IxdalinCodeIdentifier => CardVariation.CardVariations_IXDALIN,
            CardSerialNumberIdentifier => CardVariation.CardVariations_CSN,
            _ => throw new NotSupportedException(
                $"Parsing Admitto card for card variation {cardVariationChars} is not supported"),
        };

        var card = new Models.Card
        {
            CardType = cardType,
            CardVariation = cardVariation,
        };

        if (cardVariation == CardVariation.CardVariations_IXDALIN)
        {
            var (serialNumber, cardNumber, codeData) = ParseIxdalinCode(cardNumberSpan, cardType);
            card.CardNumber = cardNumber;
            card.CodeData = codeData;
            card.CodeData2 = serialNumber.PadLeft(16, '0');
            card.CodeLength = 63;
        }
        else
        {
            string serialNumber = GetSerialNumber(cardNumberSpan, cardType);
            // The first 8 serial characters are read as hex and written as 10-digit decimal, e.g.
            // "0000ABCD" gives 43981 and then "0000043981"; for Desfire only 8 of the 14
            // characters count, and non-hex input throws FormatException.
            card.CardNumber = ulong.Parse(serialNumber[..8], NumberStyles.HexNumber).ToString().PadLeft(10, '0');
            card.CodeData = serialNumber.PadLeft(16, '0');
            card.CodeData2 = string.Empty;
            card.CodeLength = cardType switch
            {
                CardType.CardType_MifareClassic => 32,
                CardType.CardType_MifareDesfire => 56,
                _ => throw new NotSupportedException(),
            };
        }
        return card;
    }

    private static IxdalinCodeResult ParseIxdalinCode(ReadOnlySpan<char> cardData, CardType cardType)
    {
        // 43 characters reaches the end of the second 10-digit field, which ends at index 42.
        if (cardData.Length < 43)
        {
            throw new NotSupportedException(
                $"Parsing Admitto card failed as the provided card data is too short for a card with Ixdalin Code (only {cardData.Length} chars");
        }

        string serialNumber = GetSerialNumber(cardData, cardType);
        var doubleWordOne = cardData.Slice(23, 10);
        var doubleWortTwo = cardData.Slice(33, 10);

        // Each 10-digit decimal field becomes at least 8 hex digits and only the last 8 are kept,
        // word two before word one; e.g. one "0000000255" and two "0000000001" give
        // "00000001000000FF".
        string codeData = $"{ToHexString(doubleWortTwo)[^8..]}{ToHexString(doubleWordOne)[^8..]}";
        // Here the card number is the raw first field, not converted.
        return new IxdalinCodeResult(serialNumber, doubleWordOne.ToString(), codeData);
    }

    private static string GetSerialNumber(ReadOnlySpan<char> cardData, CardType cardType)
    {
        // Classic serials are characters 13–20 (8 chars) and Desfire serials 7–20 (14 chars); both
        // end right before the variation code.
        var cardNumberToConvertToHex = cardType switch
        {
            CardType.CardType_MifareClassic => cardData.Slice(13, 8),
            CardType.CardType_MifareDesfire => cardData.Slice(7, 14),
            _ => throw new NotSupportedException(),
        };

        return cardNumberToConvertToHex.ToString();
    }

    private static string ToHexString(ReadOnlySpan<char> chars) =>
        ulong.Parse(chars, NumberStyles.Integer, null).ToString("X8");

    private record struct IxdalinCodeResult(
        string SerialNumber,
        string CardNumber,
        string CodeData);
}
