using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Ixdalin.Vms.Backend.Shared.SshServerConfig.Utilities
{
    /// <summary>
    /// Class for encryption of data that is only available to processes that run with some form of elevated privileges
    /// (local system user, LocalService or administrator). The encryption is based on a machine certificate that must
    /// not be accessible to any other user or process. Encrypted data created for one particular service/application
    /// configuration can only be decrypted when using the same service or application configuration.
    /// So a decryption succeeds when using the same service, but fails when the same user starts the stand-alone
    /// application instead of the service.
    /// </summary>
    public class SpecialDataProtector
    {
        /// <summary>
        /// Subject name looked up in the LocalMachine/Personal store; exactly one certificate may
        /// match it, or both protecting and unprotecting throw.
        /// </summary>
        private const string CertificateName = "IxdalinVms";

        /// <summary>
        /// Encrypts the provided string using a shared certificate on the machine.
        /// The string will be encrypted for the current <see cref="DataProtectionScope"/> (see parameter).
        /// The encryption takes additional entropy into account to ensure that an application also needs
        /// access to a secret that is randomly created during encryption.
        /// During decryption, the returned entropy must also be supplied for successful decryption.
        /// </summary>
        /// <param name="toEncrypt">The string to encrypt</param>
        /// <param name="scope">The <see cref="DataProtectionScope"/> to be used for encryption</param>
        /// <returns>A tuple with the encrypted data and the encrypted entropy</returns>
        public static (byte[] EncryptedData, byte[] EncryptedEntropy) ProtectString(string toEncrypt,
            DataProtectionScope scope)
        {
            // UTF-8 here must match the decoding in UnprotectString, or round-tripped text with
            // non-ASCII characters comes back altered.
            return Protect(Encoding.UTF8.GetBytes(toEncrypt), scope);
        }

        /// <summary>
        /// Decrypts the provided data using a shared certificate on the machine.
        /// The data will be decrypted for the current <see cref="DataProtectionScope"/> (see parameter)
        /// and the provided entropy for additional security.
        /// </summary>
        /// <param name="encryptedData">The data to decrypt</param>
        /// <param name="encryptedEntropy">The entropy to use for decrypting the data</param>
        /// <param name="scope">The <see cref="DataProtectionScope"/> used for encryption</param>
        public static string UnprotectString(byte[] encryptedData, byte[] encryptedEntropy, DataProtectionScope scope)
        {
            // Throws if the entropy cannot be decrypted with the machine certificate or if the
            // scope or entropy differ from those used when protecting.
            var decrypted = Unprotect(encryptedData, encryptedEntropy, scope);
            return Encoding.UTF8.GetString(decrypted);
        }

        /// <summary>
        /// Encrypts the provided data using a shared certificate on the machine.
        /// The data will be encrypted for the current <see cref="DataProtectionScope"/> (see parameter).
        /// The encryption takes additional entropy into account to ensure that an application also needs
        /// access to a secret that is randomly created during encryption.
        /// During decryption, the returned entropy must also be supplied for successful decryption.
        /// </summary>
        /// <param name="dataToEncrypt">The data to encrypt</param>
        /// <param name="scope">The <see cref="DataProtectionScope"/> to be used for encryption</param>
        /// <returns>A tuple with the encrypted data and the encrypted entropy</returns>
        public static (byte[] EncryptedData, byte[] EncryptedEntropy) Protect(byte[] dataToEncrypt,
            DataProtectionScope scope)
        {
            byte[] CreateRandomEntropy()
            {
                // 16 random bytes fit easily within the RSA OAEP-SHA1 limit, which for a 2048-bit
                // key is 256 - 42 = 214 bytes.
                var entropy = new byte[16];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(entropy);
                    return entropy;
                }
            }

            // Fresh entropy per call, so protecting the same data twice gives different outputs
            // and each result needs its own entropy kept with it.
            var entropy = CreateRandomEntropy();
            // The entropy stays bound into the DPAPI result; without the matching entropy,
            // ProtectedData.Unprotect fails even for the same user or machine.
            var encryptedData = ProtectedData.Protect(dataToEncrypt, entropy, scope);
            // Only the RSA-encrypted form of the entropy leaves this method, so reading the data
            // back also requires the certificate's private key.
            var encryptedEntropy = EncryptDataOaepSha1(GetMachineCertificate(CertificateName), entropy);
            return (encryptedData, encryptedEntropy);
        }
        
        /// <summary>
        /// Decrypts the provided data using a shared certificate on the machine.
        /// The data will be decrypted for the current <see cref="DataProtectionScope"/> (see parameter)
        /// and the provided entropy for additional security.
        /// </summary>
        /// <param name="encryptedData">The data to decrypt</param>
        /// <param name="encryptedEntropy">The entropy to use for decrypting the data</param>
        /// <param name="scope">The <see cref="DataProtectionScope"/> used for encryption</param>
        public static byte[] Unprotect(byte[] encryptedData, byte[] encryptedEntropy, DataProtectionScope scope)
        {
            // Needs read access to the certificate's private key; a process without it fails here
            // before DPAPI is ever called.
            var entropy = DecryptDataOaepSha1(GetMachineCertificate(CertificateName), encryptedEntropy);
            // The scope must be the one used in Protect; CurrentUser data protected by one account
            // cannot be read by another.
            return ProtectedData.Unprotect(encryptedData, entropy, scope);
        }

        /// <summary>
        /// Looks up the certificate with the provided name in the LocalMachine/Personal certificate store.
        /// The certificate is searched by its subject (not locale sensitive).
        /// </summary>
        /// <param name="certificateSubjectName">The subject name of the certificate to retrieve</param>
        /// <returns>The certificate</returns>
        private static X509Certificate2 GetMachineCertificate(string certificateSubjectName)
        {
            // The store is disposed on return, while the returned certificate object remains
            // usable by the caller.
            using var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            // FindBySubjectName matches substrings of the subject, so other certificates whose
            // subject contains the name also count toward the total.
            var foundCertificates = store.Certificates.Find(X509FindType.FindBySubjectName, certificateSubjectName,
                false);

            // Ambiguity is rejected rather than guessing, because picking another certificate
            // would make earlier encrypted entropy undecryptable.
            switch (foundCertificates.Count)
            {
                case 1:
                    return foundCertificates[0];

                case > 1:
                    throw new InvalidOperationException($"More than one certificate with subject name '{certificateSubjectName}' found in store LocalMachine/Personal certificate store.");

                default:
                    throw new InvalidOperationException($"Certificate '{certificateSubjectName}' not found in LocalMachine/Personal certificate store.");
            }
        }

        /// <summary>
        /// Encrypts the provided data using the provided <see cref="X509Certificate2"/> and with Oaep padding.
        /// The returned data can only be decrypted when using the same certificate and <see cref="RSAEncryptionPadding"/>
        /// </summary>
        /// <param name="certificate">The certificate to use for encryption</param>
        /// <param name="data">The data to encrypt</param>
        private static byte[] EncryptDataOaepSha1(X509Certificate2 certificate, byte[] data)
        {
            // Encryption needs only the public key, so this step succeeds even for callers that
            // could not later decrypt.
            using var rsa = certificate.GetRSAPublicKey();
            return rsa.Encrypt(data, RSAEncryptionPadding.OaepSHA1);
        }

        /// <summary>
        /// Decrypts the provided data using the provided <see cref="X509Certificate2"/> and with Oaep padding.
        /// The certificate and <see cref="RSAEncryptionPadding"/> must be the same that were used for encryption.
        /// </summary>
        /// <param name="certificate">The certificate to use for decryption</param>
        /// <param name="data">The data to decrypt</param>
        private static byte[] DecryptDataOaepSha1(X509Certificate2 certificate, byte[] data)
        {
            // Returns null when the certificate carries no RSA private key.
            using var rsa = certificate.GetRSAPrivateKey();
            return rsa.Decrypt(data, RSAEncryptionPadding.OaepSHA1);
        }
    }
}
