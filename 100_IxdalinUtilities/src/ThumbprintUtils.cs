/*
 * Turns user-typed certificate thumbprints into a canonical form of 40 uppercase hex digits. It
 * strips Unicode format characters, spaces and colons, then checks the characters and the length.
 * TryConvertToThumbprint reports failure through its result, and ConvertToThumbprint throws
 * FormatException instead.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Ixdalin.Utilities
{
    public static class ThumbprintUtils
    {
        public static bool TryConvertToThumbprint(string input, out string thumbprint)
        {
            // Every false return leaves the out value null.
            thumbprint = null;
            if (input is null)
            {
                return false;
            }

            // Trim white spaces, and convert the input to uppercase
            var convertedInput = input
                .RemoveInvisibleFormatCharacters()
                .Replace(" ", "")
                .Replace(":", "")
                .Trim()
                .ToUpperInvariant();

            // Valid thumbprints must be composed of only hex characters (upper case letters A-F)
            if (!convertedInput.All(c => c.IsUpperCaseHexDigit()))
            {
                // For example, "ab:cd" followed by more pairs becomes "ABCD…" before this check.
                // Tabs inside the string survive Trim and are rejected here.
                return false;
            }

            // Valid thumbprints must be 40 characters long, with no colon
            if (convertedInput.Length != 40)
            {
                // 40 hex digits encode the 20 bytes of a SHA-1 certificate hash.
                return false;
            }

            thumbprint = convertedInput;
            return true;
        }

        public static string ConvertToThumbprint(string input)
        {
            if (TryConvertToThumbprint(input, out var thumbprint))
            {
                return thumbprint;
            }

            throw new FormatException("Invalid thumbprint.");
        }

        private static bool IsUpperCaseHexDigit(this char c)
        {
            // Lowercase a–f never arrives here, because the input was already upper-cased.
            return char.IsDigit(c) || (c >= 'A' && c <= 'F');
        }

        /// <summary>
        /// Drops invisible format characters, such as a left-to-right mark that can come along with
        /// a copied thumbprint, before the hex check.
        /// </summary>
        private static string RemoveInvisibleFormatCharacters(this string s) => new string(s
            .Where(c => char.GetUnicodeCategory(c) != UnicodeCategory.Format)
            .ToArray());
    }
}
