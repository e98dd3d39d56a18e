/*
 * Encrypts and decrypts password strings with Windows DPAPI through ProtectedData, carrying the
 * ciphertext as Base64 text. Both methods use the same entropy bytes and machine scope, so output
 * from EncryptPassword can be read back by DecryptPassword on the same machine. Errors are logged
 * and both methods return an empty string.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    public class CryptographyService : ICryptographyService
    {
        /// <summary>
        /// Protect and Unprotect must get identical entropy, or Unprotect throws and
        /// DecryptPassword returns empty.
        /// </summary>
        private static readonly byte[] AdditionalEntropy = { 1, 2, 3, 4, 5 };
        private readonly ILogger<CryptographyService> _logger;

        public CryptographyService(ILogger<CryptographyService> logger)
        {
            _logger = logger;
        }

        public string EncryptPassword(string decryptPassword)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(decryptPassword))
                {
                    // UTF-16 bytes here match the decoding in DecryptPassword; LocalMachine scope
                    // lets any account on this machine unprotect them.
                    return Convert.ToBase64String(ProtectedData.Protect(Encoding.Unicode.GetBytes(decryptPassword), AdditionalEntropy, DataProtectionScope.LocalMachine));
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Could not access user protected store");
            }

            // Null or whitespace input and caught failures both end here, so callers cannot tell
            // them apart.
            return string.Empty;
        }

        public string DecryptPassword(string encryptPassword)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(encryptPassword))
                {
                    // Input that is not valid Base64 throws FormatException, which the catch below
                    // logs.
                    var decryptedData = ProtectedData.Unprotect(Convert.FromBase64String(encryptPassword), AdditionalEntropy, DataProtectionScope.LocalMachine);
                    return Encoding.Unicode.GetString(decryptedData);
                }
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Could not access user protected store");
            }

            return string.Empty;
        }

    }
}
