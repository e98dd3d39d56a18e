/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV derived from a password, and
 * passes ciphertext around as Base64. Each call builds a fresh cipher through
 * CreateRijndaelManaged, so a string round-trips only when both calls use the same password. Empty
 * input, and any malformed or undecryptable input on decryption, come back as null rather than as
 * an exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Implement Rijndael cryptography
    /// </summary>
    public class CryptographyProvider : ICryptographyProvider
    {
        /// <summary>
        /// This fixed salt is shared by every derivation, so changing it makes all previously
        /// produced strings undecryptable.
        /// </summary>
        private static readonly byte[] _salt = new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        /// <summary>
        /// Encrypt data
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="password">password</param>
        [SuppressMessage(
            "Microsoft.Usage", 
            "CA2202:Do not dispose objects multiple times", 
            Justification = "Implementation of Stream allows multiple disposing.")]
        public string Encrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            var rijndaelManaged = CreateRijndaelManaged(password);
            var encryptor = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);

            using (var memoryStream = new MemoryStream())
            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                // Disposing the writer closes the CryptoStream, which writes the final padded
                // block; reading memoryStream before this point would lose the end of the
                // ciphertext.
                using (var streamWriter = new StreamWriter(cryptoStream))
                {
                    streamWriter.Write(data);
                }

                // ToArray still works on a MemoryStream that the disposed writer has already
                // closed through the CryptoStream.
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Decrypt data
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="password">password</param>
        [SuppressMessage(
            "Microsoft.Usage", 
            "CA2202:Do not dispose objects multiple times", 
            Justification = "Implementation of Stream allows multiple disposing.")]
        public string Decrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            try
            {
                var rijndaelManaged = CreateRijndaelManaged(password);
                var decryptor = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);
                var cipherText = Convert.FromBase64String(data);
                using (var memoryStream = new MemoryStream(cipherText))
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                using (var streamReader = new StreamReader(cryptoStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                // A wrong password or corrupted ciphertext usually fails padding removal and lands
                // here, so callers can't tell that case apart from empty input.
                return null;
            }
        }

        private RijndaelManaged CreateRijndaelManaged(string password)
        {
            var derivedBytes = new Rfc2898DeriveBytes(password, _salt);
            var rijndaelManaged = new RijndaelManaged();
            // With the default 256-bit key and 128-bit block, this takes the first 32 derived
            // bytes for the key and the next 16 for the IV. Both GetBytes calls read one
            // continuing stream, so swapping them changes both values.
            rijndaelManaged.Key = derivedBytes.GetBytes(rijndaelManaged.KeySize / 8);
            rijndaelManaged.IV = derivedBytes.GetBytes(rijndaelManaged.BlockSize / 8);
            return rijndaelManaged;
        }
    }
}
