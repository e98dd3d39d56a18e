/*
 * Turns a password into a Base64 string with Windows DPAPI (ProtectedData) and back again, using
 * machine scope and one fixed entropy array for both directions. EncryptPassword encodes the text
 * as UTF-16, protects it and Base64-encodes the result, and DecryptPassword undoes those steps in
 * reverse order. Both return an empty string for blank input or when any step throws, and they log
 * the exception.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public class CryptographyService : ICryptographyService
    {
        #region Fields

        /// <summary>
        /// The logger
        /// </summary>
        private readonly ILogger<CryptographyService> _logger;  

        /// <summary>
        /// The additional entropy stream
        /// </summary>
        private static readonly byte[] AdditionalEntropy = Encoding.UTF8.GetBytes("ENTROPY_PLACEHOLDER");

        #endregion

        #region Constructors

        public CryptographyService(ILogger<CryptographyService> logger)
        {           
            this._logger = logger;
        }
        #endregion
        #region ICryptographyService members

        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="decryptPassword">The password to encrypt.</param>
        public String EncryptPassword(String decryptPassword)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(decryptPassword))
                {
                    // LocalMachine scope binds the output to this machine rather than to one user
                    // account, so a value produced here cannot be unprotected on another machine.
                    Byte[] stream = ProtectedData.Protect(Encoding.Unicode.GetBytes(decryptPassword), AdditionalEntropy, DataProtectionScope.LocalMachine);
                    return Convert.ToBase64String(stream);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Could not access user protected store");
            }

            return String.Empty;
        }

        /// <summary>
        /// Decrypts the password.
        /// </summary>
        /// <param name="encryptPassword">The password to decrypt.</param>
        public String DecryptPassword(String encryptPassword)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(encryptPassword))
                {
                    // Bad Base64 throws FormatException, and data protected with other entropy or
                    // on another machine throws CryptographicException. Both are caught below and
                    // yield an empty string, so callers cannot tell a failure from blank input.
                    Byte[] stream = ProtectedData.Unprotect(Convert.FromBase64String(encryptPassword), AdditionalEntropy, DataProtectionScope.LocalMachine);
                    return Encoding.Unicode.GetString(stream);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Could not access user protected store");
            }

            return String.Empty;
        }
        #endregion
    }
}
