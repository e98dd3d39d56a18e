using System.Globalization;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services.CardNumberTransformationProvider
{
    /// <summary>
    /// Ixdalin code of a card. The ACE code data holds two 32-bit words as 16 hex digits, the high
    /// word first ("HHHHHHHHLLLLLLLL"); the card data a reader produces for such a card carries the
    /// same two words as 10-digit decimal fields, the low word (the card number) first.
    /// </summary>
    public class IxdalinCode
    {
        /// <summary>
        /// Converts ACE code data (up to 16 hex digits) to the card data of the Ixdalin code, e.g.
        /// "000000010000002A" gives "00000000420000000001". Digits that are not hex throw a
        /// FormatException.
        /// </summary>
        /// <param name="hexCode">The ACE code data.</param>
        /// <returns>The card data: low word and high word as 10 decimal digits each.</returns>
        public string ConvertFromCodeToCardData(string hexCode)
        {
            var code = ulong.Parse(hexCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var lowWord = (uint)(code & 0xFFFFFFFF);
            var highWord = (uint)(code >> 32);

            return $"{lowWord:D10}{highWord:D10}";
        }
    }
}
