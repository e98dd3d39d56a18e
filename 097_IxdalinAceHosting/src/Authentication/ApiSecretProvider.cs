/*
 * Supplies the client id and secret an API authenticates with. In development the secret is the
 * API display name. Otherwise it loads the certificate of the HTTPS endpoint and reads a Base64
 * value named ApiKey under a path built from ApiOptions. It then RSA-decrypts that value with the
 * certificate's private key and returns the plaintext as UTF-8. The client id is always ApiName.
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
    public class ApiSecretProvider : IApiSecretProvider
    {
        private readonly IHostEnvironment _environment;
        private readonly HttpServerConfiguration _serverConfiguration;
        private readonly ApiOptions _apiOptions;

        public ApiSecretProvider(IHostEnvironment environment, HttpServerConfiguration serverConfiguration, ApiOptions apiOptions)
        {
            // Every dependency is required, so a null argument fails here at construction rather
            // than on a later GetSecret call.
            _environment = environment ?? throw new ArgumentNullException(nameof(environment));
            _serverConfiguration = serverConfiguration ?? throw new ArgumentNullException(nameof(serverConfiguration));
            _apiOptions = apiOptions ?? throw new ArgumentNullException(nameof(apiOptions));
        }

        public string ClientId => _apiOptions.ApiName;

        public string GetSecret()
        {
            if (_environment.IsDevelopment()) return _apiOptions.ApiDisplayName;

            var httpsEndpoint = _serverConfiguration.GetHttpsEndpoint();

            if (httpsEndpoint == null)
                throw new InvalidOperationException($"Missing HTTPS configuration for {_apiOptions.ApiHostName}.");

            // Development has already returned above, so isForDecryption evaluates to true on this
            // path.
            var certificate = CertificateHelper.LoadCertificate(httpsEndpoint, isForDecryption: !_environment.IsDevelopment());
            // For an ApiDisplayName of Orders the value is looked up under ApiKeysPath followed by
            // \Orders, and Convert.FromBase64String throws FormatException if the stored text is
            // not valid Base64.
            var encryptedBytes = Convert.FromBase64String(RegistryHelper.LoadKeyValue(PathConstants.ApiKeysPath + "\\" + _apiOptions.ApiDisplayName,"ApiKey"));
            var bytes = DecryptSecret(encryptedBytes, certificate);

            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        private static byte[] DecryptSecret(byte[] encryptedBytes, X509Certificate2 certificate)
        {
            if (!certificate.HasPrivateKey)
                throw new InvalidOperationException("Unable to access certificate private key.");

            using (var privateKey = certificate.GetRSAPrivateKey())
            {
                // The stored value must have been encrypted for this certificate's public key with
                // OAEP SHA-1 padding; a wrong key or padding makes Decrypt throw
                // CryptographicException.
                return privateKey.Decrypt(encryptedBytes, RSAEncryptionPadding.OaepSHA1);
            }
        }
    }
}
