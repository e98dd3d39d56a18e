using System;
using System.Linq;

namespace Ixdalin.Utilities
{
    public static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string s, string value, bool onNullOrEmptyValue = false)
        {
            // A null or empty source never contains anything, even if onNullOrEmptyValue is true.
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            if (string.IsNullOrEmpty(value))
            {
                // The caller chooses whether an empty search value counts as contained.
                return onNullOrEmptyValue;
            }

            return s.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Gets unique string with maximum length by appending suffix number
        /// </summary>
        /// <param name="str">The string</param>
        /// <param name="maxLength">Maximum length of the resulting string</param>
        /// <param name="isUnique">Called to determine if the resulting string is unique</param>
        /// <param name="minSuffixNumber">Minimum string suffix number</param>
        /// <param name="maxSuffixNumber">Maximum string suffix number</param>
        /// <param name="convertSuffixNumberToString">Delegate for conversion of numbers to strings, Convert.ToString is used by default</param>
        /// <returns>String truncated to the maximum length with the suffix number appended</returns>
        public static string ToUniqueStringWithMaxLength(
            this string str,
            int maxLength,
            Func<string, bool> isUnique,
            int minSuffixNumber,
            int maxSuffixNumber,
            Func<int, string> convertSuffixNumberToString)
        {
            if (str == null)
            {
                throw new ArgumentNullException(nameof(str));
            }

            if (maxLength < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxLength), maxLength, "Maximum string length must not be negative");
            }

            if (isUnique == null)
            {
                throw new ArgumentNullException(nameof(isUnique));
            }

            if (minSuffixNumber < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(minSuffixNumber), minSuffixNumber, "Minimum suffix number must not be negative");
            }

            if (maxSuffixNumber < minSuffixNumber)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(maxSuffixNumber),
                    maxSuffixNumber,
                    "Maximum suffix number must not be lower than the minimum suffix number");
            }

            if (convertSuffixNumberToString == null)
            {
                convertSuffixNumberToString = Convert.ToString;
            }

            // The plain truncated string is tried before any suffix is added.
            var candidate = str.Length > maxLength ? str.Substring(0, maxLength) : str;

            if (isUnique(candidate))
            {
                return candidate;
            }

            // Suffixes are tried in ascending order, from min to max inclusive; with min 1 and max
            // 3, Range(1, 3) yields 1, 2, 3.
            foreach (var suffixNumber in Enumerable.Range(minSuffixNumber, maxSuffixNumber - minSuffixNumber + 1))
            {
                var numberAsString = convertSuffixNumberToString(suffixNumber);
                // Once a suffix is longer than maxLength, larger numbers cannot fit either, so the
                // search stops.
                if (maxLength < numberAsString.Length)
                {
                    break;
                }

                // The base is shortened to leave room for the suffix; with "Report", maxLength 5
                // and suffix "12", the candidate is "Rep12".
                candidate = str.Substring(0, Math.Min(str.Length, maxLength - numberAsString.Length)) + numberAsString;

                if (isUnique(candidate))
                {
                    return candidate;
                }
            }

            // Thrown when every suffix in the range was taken or too long.
            throw new InvalidOperationException("Unable to find a unique string");
        }
    }
}
