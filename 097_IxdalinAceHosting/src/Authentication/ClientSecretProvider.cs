/*
 * Supplies the client id and client secret from per-API stored values outside development. Both
 * values are read under ApiKeysPath plus a backslash plus ApiDisplayName. ApiClientId is returned
 * as stored. ApiClientSecret is Base64-decoded, RSA-decrypted with the private key of the HTTPS
 * endpoint's certificate, and read as UTF-8. In development the id is ApiName and the secret is
 * ApiDisplayName, and no certificate or stored value is touched.
 */
using System;
using Ixdalin.Ace.Core.Authentication;
using Ixdalin.Ace.Hosting.Configuration;
using Ixdalin.Ace.Hosting.Common;
using Ixdalin.Ace.Hosting.Constants;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Hosting;

namespace Ixdalin.Ace.Hosting.Authentication
{
    public class ClientSecretProvider : IClientSecretProvider
    {
        private readonly IHostEnvironment _environment;
        private readonly HttpServerConfiguration _serverConfiguration;
        private readonly ApiOptions _apiOptions;

        public ClientSecretProvider(IHostEnvironment environment, HttpServerConfiguration serverConfiguration, ApiOptions apiOptions)
        {
            _environment = environment;
            _serverConfiguration = serverConfiguration;
            _apiOptions = apiOptions;
        }

        public string GetClientId()
        {
            if (_environment.IsDevelopment()) return _apiOptions.ApiName;

            return RegistryHelper.LoadKeyValue(PathConstants.ApiKeysPath + "\\" + _apiOptions.ApiDisplayName, "ApiClientId");
        }

        public string GetSecret()
        {
            if (_environment.IsDevelopment()) return _apiOptions.ApiDisplayName;

            var httpsEndpoint = _serverConfiguration.GetHttpsEndpoint();
            // Without an HTTPS endpoint there is no certificate to decrypt with, so the call fails
            // with an InvalidOperationException naming ApiHostName.
            if (httpsEndpoint == null)
                throw new InvalidOperationException($"Missing HTTPS configuration for {_apiOptions.ApiHostName}.");

            // Development returned earlier, so isForDecryption is true here.
            var certificate = CertificateHelper.LoadCertificate(httpsEndpoint, isForDecryption: !_environment.IsDevelopment());
            var encryptedBytes = Convert.FromBase64String(RegistryHelper.LoadKeyValue(PathConstants.ApiKeysPath + "\\" + _apiOptions.ApiDisplayName, "ApiClientSecret"));
            var bytes = DecryptSecret(encryptedBytes, certificate);

            return Encoding.UTF8.GetString(bytes);
        }

        private static byte[] DecryptSecret(byte[] encryptedBytes, X509Certificate2 certificate)
        {
            // A certificate without a private key cannot decrypt, so this fails before
            // GetRSAPrivateKey is reached.
            if (!certificate.HasPrivateKey)
                throw new InvalidOperationException("Unable to access certificate private key.");

            using (var privateKey = certificate.GetRSAPrivateKey())
            {
                // The secret must have been encrypted for this certificate's public key with OAEP
                // SHA-1 padding; otherwise Decrypt throws CryptographicException.
                return privateKey.Decrypt(encryptedBytes, RSAEncryptionPadding.OaepSHA1);
            }
        }
    }
}
