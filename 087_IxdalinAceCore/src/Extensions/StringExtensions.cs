using System;


namespace Ixdalin.Ace.Core.Extensions
{
    /// <summary>
    /// Strings helper class.
    /// </summary>
    public static class StringExtensions
    {
        private const char _spaceChar = ' ';

        /// <summary>
        /// Encrypts the current string value with a simple algorithm.
        /// </summary>
        /// <param name="input">Input plain text.</param>
        /// <returns>Encrypted string.</returns>
        public static string Encrypt(this string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            return Crypt(input);
        }

        /// <summary>
        /// Decrypts the current string value with a simple algorithm.
        /// </summary>
        /// <param name="input">Input encrypted text.</param>
        /// <returns>Decrypted string.</returns>
        public static string Decrypt(this string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Trim removes edge spaces, so a value that starts or ends with a space does not
            // round-trip.
            return Crypt(input).Trim();
        }

        /// <summary>
        /// Encrypts or decrypts the current string value with a simple algorithm.
        /// </summary>
        /// <param name="input">Input text.</param>
        /// <returns>Decrypted or encrypted string.</returns>
        private static string Crypt(this string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            var dataArray = input.ToCharArray();
            int encryptValue = 0;
            int dataCount = 0;
            int strLength = input.Length;

            for (int i = 0; i < strLength; i++)
            {
                var currentChar = input[i];

                // Only printable ASCII (32 to 126) is transformed, and only those characters
                // advance the key. Output stays in 32 to 126, and other characters pass through
                // unchanged.
                if (currentChar < 128 && IsPrint(currentChar))
                {
                    dataCount++;

                    // Clears the sign bit so the following % 95 is never negative.
                    encryptValue = encryptValue & int.MaxValue | (encryptValue << 29) & 3;

                    currentChar =
                        (char)
                            (MathMOD(encryptValue % 95 - (currentChar - 32), 95) +
                             32);

                    encryptValue += encryptValue;
                    // The OR of the output and input characters is the same when encrypting and
                    // decrypting, which makes Crypt its own inverse.
                    encryptValue += currentChar | input[i];
                    encryptValue += dataCount;
                    dataArray[i] = (char)(currentChar & 255);
                }
            }

            return new string(dataArray);
        }

        private static bool IsPrint(int c)
        {
            return c >= 32 && c <= 126;
        }

        private static int MathMOD(int value, int mod)
        {
            // The result is always in 0 to mod-1, e.g. MathMOD(-3, 95) = 92.
            return value < 0 ? ((value % mod) + mod) % mod : value % mod;
        }
    }
}
