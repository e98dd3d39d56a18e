using System.Collections.Generic;
using System.IO;
using Microsoft.IdentityModel.Tokens;

namespace Ixdalin.Access.MobileAccessBackend.Configuration.Configuration
{
    /// <summary>
    /// Signature validator.
    /// </summary>
    public static class SignatureValidator
    {
        /// <summary>
        /// Get signing key.
        /// </summary>
        /// <param name="path">Path url.</param>
        /// <returns>Signing key.</returns>
        public static IEnumerable<SecurityKey> GetSigningKeys(string path)
        {
            // A missing file or invalid JSON throws here. Keys that cannot be turned into a
            // signing key are left out by GetSigningKeys, so the result may be empty.
            JsonWebKeySet keys = JsonWebKeySet.Create(File.ReadAllText(path));

            return keys.GetSigningKeys();
        }
    }
}
