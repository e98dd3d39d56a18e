using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Utility extensions for numbers
    /// </summary>
    public static class NumberExtensions {

        /// <summary>
        /// The default alphabet for base 36 - supporting digits 0-9 and letters a-z
        /// </summary>
        [NotNull]
        private static readonly char[] DefaultBaseXDigits = "0123456789abcdefghijklmnopqrstuvwxyz".ToCharArray();

        /// <summary>
        /// Converts the preceding number to a string representing a number in another base.
        /// </summary>
        /// <param name="n">The number that should be represented in another base.</param>
        /// <param name="toBase">The target base</param>
        /// <param name="digitSymbols">uses the supplied symbols to represent digits. this allows representating any base - not just 36 (the default).</param>
        /// <returns>The representation of 'n' in the given base with symbols from the supplied alphabet.</returns>
        [NotNull]
        public static string ToBaseXString(this long n, int toBase, IEnumerable<char> digitSymbols)
        {
            // Negative input is rejected. The int overloads widen to long first, so int.MinValue
            // is rejected too.
            if (n < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(n), n, "Number must not be negative");
            }

            if (toBase <= 1)
            {
                throw new ArgumentOutOfRangeException(nameof(toBase), toBase, "Base must be greater '1'");
            }

            // A null alphabet falls back to the 36-symbol default. A char array is used as-is, and
            // any other sequence is enumerated once.
            var digitChars = digitSymbols as char[] ?? digitSymbols?.ToArray() ?? DefaultBaseXDigits;

            // The alphabet length bounds the base: base 37 with the default alphabet throws.
            // Symbols beyond the base go unused.
            if (toBase > digitChars.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(toBase), toBase, $"Given the provided '{nameof(digitSymbols)}' the base must not be greater than '{digitChars.Length}'");
            }

            // For example, 255 in base 16 gives digits [15, 15], which become "ff". Zero gives
            // "0".
            return string.Join("", n.ToBaseX(toBase).Select(d => digitChars[d]));
        }

        /// <summary>
        /// Converts the preceding number to a string representing a number in another base.
        /// </summary>
        /// <param name="n">The number that should be represented in another base.</param>
        /// <param name="toBase">The target base</param>
        /// <param name="digitSymbols">uses the supplied symbols to represent digits. this allows representating any base - not just 36 (the default).</param>
        /// <returns>The representation of 'n' in the given base with symbols from the supplied alphabet.</returns>
        [NotNull]
        public static string ToBaseXString(this int n, int toBase, IEnumerable<char> digitSymbols)
        {
            return ((long) n).ToBaseXString(toBase, digitSymbols);
        }
        
        /// <summary>
        /// calculates the digits for the supplied number with the target base.
        /// </summary>
        /// <param name="n">The number to convert to a different base</param>
        /// <param name="toBase">The target base</param>
        /// <returns>An arary containing the digit parts.</returns>
        [NotNull]
        public static int[] ToBaseX(this long n, int toBase)
        {
            if (n < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(n), n, "Number must not be negative");
            }

            if (toBase <= 1)
            {
                throw new ArgumentOutOfRangeException(nameof(toBase), toBase, "Base must be greater '1'");
            }

            // The digits are produced least significant first and reversed here. For example, 10
            // in base 2 yields 0,1,0,1 and becomes [1,0,1,0].
            var result = CalculateBaseXDigits(n, toBase).ToArray();
            Array.Reverse(result);
            return result;
        }

        /// <summary>
        /// calculates the digits for the supplied number with the target base.
        /// </summary>
        /// <param name="n">The number to convert to a different base</param>
        /// <param name="toBase">The target base</param>
        /// <returns>An arary containing the digit parts.</returns>
        [NotNull]
        public static int[] ToBaseX(this int n, int toBase)
        {
            return ((long) n).ToBaseX(toBase);
        }

        /// <summary>
        /// Calculates the digit string for a number 'n'
        /// </summary>
        /// <param name="n">The number to convert to a different base.</param>
        /// <param name="toBase">The target base</param>
        /// <returns>An enumeration containing the digits for the given base.</returns>
        [NotNull]
        internal static IEnumerable<int> CalculateBaseXDigits(long n, int toBase)
        {
            // Zero yields the single digit 0.
            if (n == 0)
            {
                yield return 0;
            }
            else
            {
                do
                {
                    // This performs no argument checks, so callers must pass n >= 0 and toBase >=
                    // 2. With base 1 the loop never ends, and base 0 throws DivideByZeroException.
                    // Because n is non-negative, each digit lies in 0..toBase-1.
                    yield return (int)(n % toBase);
                    n /= toBase;
                } while (n > 0);
            }
        }
    }
}
