/*
 * Encrypts strings to Base64 text with the Windows data protection API (ProtectedData) and
 * decrypts them back. The text is UTF-8 encoded, protected with entropy derived from a GUID, then
 * Base64 encoded; decryption reverses these steps. Decrypting needs the same GUID and scope, and
 * under CurrentUser the same user account. The two-argument overloads fix the scope to
 * CurrentUser.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Utilities
{
    public static class StringEncryption
    {
        public static string Encrypt(string stringToEncrypt, Guid entropyInitValue)
        {
            // Only null is rejected; an empty string is encrypted and round-trips.
            if (stringToEncrypt == null)
            {
                throw new ArgumentException("The stringToEncrypt is null or empty.", "stringToEncrypt");
            }

            return EncryptImp(stringToEncrypt, entropyInitValue, DataProtectionScope.CurrentUser);
        }

        public static string Decrypt(string encryptedString, Guid entropyInitValue)
        {
            if (String.IsNullOrEmpty(encryptedString))
            {
                throw new ArgumentException("The encryptedString is null or empty.", "encryptedString");
            }

            return DecryptImp(encryptedString, entropyInitValue, DataProtectionScope.CurrentUser);
        }

        public static string Encrypt(string stringToEncrypt, Guid entropyInitValue, DataProtectionScope dataProtectionScope)
        {
            if (stringToEncrypt == null)
            {
                throw new ArgumentException("The stringToEncrypt is null or empty.", "stringToEncrypt");
            }

            return EncryptImp(stringToEncrypt, entropyInitValue, dataProtectionScope);
        }

        public static string Decrypt(string encryptedString, Guid entropyInitValue, DataProtectionScope dataProtectionScope)
        {
            if (String.IsNullOrEmpty(encryptedString))
            {
                throw new ArgumentException("The encryptedString is null or empty.", "encryptedString");
            }

            return DecryptImp(encryptedString, entropyInitValue, dataProtectionScope);
        }

        /// <summary>
        /// The entropy is the 20-byte SHA-1 hash of the GUID's 16 bytes, so the same GUID always
        /// yields the same entropy.
        /// </summary>
        private static byte[] GetEntropy(Guid entropyInitValue)
        {
            var guidBytes = entropyInitValue.ToByteArray();

            var mySHA1 = new SHA1CryptoServiceProvider();
            return mySHA1.ComputeHash(guidBytes);
        }

        private static string EncryptImp(string stringToEncrypt, Guid entropyInitValue, DataProtectionScope dataProtectionScope)
        {
            var stringToEncryptBytes = Encoding.UTF8.GetBytes(stringToEncrypt);
            var encryptedBytes = ProtectedData.Protect(stringToEncryptBytes, GetEntropy(entropyInitValue), dataProtectionScope);
            return Convert.ToBase64String(encryptedBytes);
        }

        private static string DecryptImp(string encryptedString, Guid entropyInitValue, DataProtectionScope dataProtectionScope)
        {
            // FromBase64String throws FormatException on text that is not Base64. Unprotect throws
            // CryptographicException if the GUID, scope or user does not match the encryption.
            var encryptedBytes = Convert.FromBase64String(encryptedString);
            var decryptedBytes = ProtectedData.Unprotect(encryptedBytes, GetEntropy(entropyInitValue), dataProtectionScope);
            return Encoding.UTF8.GetString(decryptedBytes);
        }
    }
}
