/*
 * Encrypts and decrypts strings with Rijndael, using a key and IV derived from a password through
 * Rfc2898DeriveBytes and a fixed class-wide salt. Text is handled as UTF-16 bytes and ciphertext
 * is carried as Base64. The public string overloads validate their input and derive the key
 * material; the private byte overloads run the stream transform.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Utilities
{
	/// <summary>
	/// Класс для шифрования строк, объектов
	/// </summary>
	public class Encryption
	{
	    /// <summary>
	    /// Both directions use this salt, so changing it makes every earlier ciphertext
	    /// undecryptable.
	    /// </summary>
	    private static readonly byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

        /// <summary>
        /// Disposing the CryptoStream flushes the final padded block into the memory stream, so
        /// ToArray must run after the inner using block ends.
        /// </summary>
        private static byte[] EncryptString(byte[] clearText, byte[] key, byte[] iv)
		{
			using (var ms = new MemoryStream())
			{
				var alg = Rijndael.Create();
				alg.Key = key;
				alg.IV = iv;
				using (var cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(clearText, 0, clearText.Length);
				}
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Шифрование строки
		/// </summary>
		/// <param name="clearText">не шифрованная строка</param>
		/// <param name="password">пароль для шифрования</param>
		/// <returns></returns>
		public static string EncryptString(string clearText, string password)
		{
			if (string.IsNullOrEmpty(clearText))
			{
				throw new ArgumentException("The clearText is null or empty.", nameof(clearText));
			}
			if (string.IsNullOrEmpty(password))
			{
				throw new ArgumentException("The password is null or empty.", nameof(password));
			}

			byte[] clearBytes = Encoding.Unicode.GetBytes(clearText);
			var pdb = new Rfc2898DeriveBytes(password, Salt);
			// The first 32 derived bytes become the key and the next 16 the IV; DecryptString must
			// draw them in the same order. The same password always gives the same key and IV, so
			// equal texts produce equal ciphertext.
			byte[] encryptedBytes = EncryptString(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
			return Convert.ToBase64String(encryptedBytes);
		}

		private static byte[] DecryptString(byte[] encryptedText, byte[] key, byte[] iv)
		{
			using (var ms = new MemoryStream())
			{
				var alg = Rijndael.Create();
				alg.Key = key;
				alg.IV = iv;
				// With a wrong password, the padding check during disposal can throw a
				// CryptographicException.
				using (var cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(encryptedText, 0, encryptedText.Length);
				}
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Метод для декодирования строки
		/// </summary>
		/// <param name="encryptedText">зашифрованный текст</param>
		/// <param name="password">пароль для расшифровки</param>
		/// <returns>Декодированная строка</returns>
		public static string DecryptString(string encryptedText, string password)
		{
			if (string.IsNullOrEmpty(encryptedText))
			{
				throw new ArgumentException("The encryptedText is null or empty.", nameof(encryptedText));
			}
			if (string.IsNullOrEmpty(password))
			{
				throw new ArgumentException("The password is null or empty.", nameof(password));
			}

			byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
			var pdb = new Rfc2898DeriveBytes(password, Salt);
			byte[] clearBytes = DecryptString(encryptedBytes, pdb.GetBytes(32), pdb.GetBytes(16));
			// Decodes as UTF-16 to mirror the encoding used in EncryptString.
			return Encoding.Unicode.GetString(clearBytes);
		}
	}
}
