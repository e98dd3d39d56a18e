using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Utilities
{
    /// <summary>
    /// Encrypted data container file of the encrypted configuration: a random 16-byte salt, a random 16-byte IV and
    /// the AES-CBC cipher text of the UTF-8 XML, keyed by PBKDF2 of the password and the salt. The configuration
    /// reader opens files with the empty password that the default configuration writer uses.
    /// </summary>
    public static class DataContainerEncryption
    {
        private const int SaltLength = 16;
        private const int IvLength = 16;
        private const int KeyLength = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// Encrypts <paramref name="xmlData"/> with <paramref name="password"/> and writes it to <paramref name="path"/>.
        /// </summary>
        public static void EncryptAndSaveFile(string password, string xmlData, string path)
        {
            var salt = new byte[SaltLength];
            var iv = new byte[IvLength];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
                random.GetBytes(iv);
            }

            using (var aes = CreateAes(password, salt, iv))
            using (var file = File.Create(path))
            {
                file.Write(salt, 0, salt.Length);
                file.Write(iv, 0, iv.Length);
                using (var cryptoStream = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var data = Encoding.UTF8.GetBytes(xmlData);
                    cryptoStream.Write(data, 0, data.Length);
                }
            }
        }

        /// <summary>
        /// Reads and decrypts the container at <paramref name="path"/> (empty password). Throws
        /// <see cref="CryptographicException"/> when the file is no such container.
        /// </summary>
        public static void GetXmlDataFromFile(string path, out string xmlData)
        {
            var content = File.ReadAllBytes(path);
            if (content.Length < SaltLength + IvLength)
            {
                throw new CryptographicException("The file is no encrypted data container: " + path);
            }

            var salt = new byte[SaltLength];
            var iv = new byte[IvLength];
            System.Array.Copy(content, 0, salt, 0, SaltLength);
            System.Array.Copy(content, SaltLength, iv, 0, IvLength);
            using (var aes = CreateAes(string.Empty, salt, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                var data = decryptor.TransformFinalBlock(content, SaltLength + IvLength, content.Length - SaltLength - IvLength);
                xmlData = Encoding.UTF8.GetString(data);
            }
        }

        private static Aes CreateAes(string password, byte[] salt, byte[] iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var keyDerivation = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password ?? string.Empty), salt, Iterations))
            {
                aes.Key = keyDerivation.GetBytes(KeyLength);
            }

            aes.IV = iv;
            return aes;
        }
    }
}
