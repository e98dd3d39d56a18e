/*
 * Provides two independent schemes. Encrypt and Decrypt protect strings with Windows DPAPI at
 * machine scope: UTF-16 bytes plus the provider's entropy, wrapped in Base64, so ciphertext
 * decrypts only on the same machine with the same entropy. The WithAuthentication pair derives an
 * AES-GCM key from a password and a per-call random salt through PBKDF2-SHA256. It packs the
 * nonce, tag, salt and ciphertext into one array. The entropy provider supplies both the DPAPI
 * entropy and the random nonce and salt.
 */
using System.Security.Cryptography;
using System.Text;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;
using static System.Convert;
using static System.Text.Encoding;

namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

internal sealed class Encryption : IEncryption
{
    // Number of iterations for key derivation (PBKDF2 derive bytes)
    internal const uint _iterations = 10000;

    // Key size in bytes (256-bit)
    internal const uint _keySizeBytes = 32;

    // Authentication tag size in bytes (128-bit)
    internal const uint _tagSizeBytes = 16;

    // Nonce size in bytes (96-bit)
    internal const uint _nounceSizeBytes = 12;

    // Salt size in bytes (96-bit)
    internal const uint _saltSizeBytes = 12;

    private readonly IEntropyProvider _entropyProvider;
    private readonly IEncoder _encoding;

    public Encryption(IEntropyProvider entropyProvider, IEncoder encoding)
    {
        _entropyProvider = entropyProvider ?? throw new ArgumentNullException(nameof(entropyProvider));
        _encoding = encoding ?? throw new ArgumentNullException(nameof(encoding));
    }

    public string Decrypt(string data)
    {
        // Null, empty or whitespace input yields an empty string rather than an exception, unlike
        // Encrypt, which throws on the same input.
        if (string.IsNullOrWhiteSpace(data))
        {
            return string.Empty;
        }

        var encryptedData = FromBase64String(data);
        // Throws CryptographicException if the bytes were protected on another machine or with
        // different entropy.
        var unprotected = ProtectedData.Unprotect(encryptedData, _entropyProvider.Entropy, DataProtectionScope.LocalMachine);
        // Must match the UTF-16 encoding used in Encrypt; any other encoding would garble the
        // text.
        return Unicode.GetString(unprotected);
    }

    public string Encrypt(string data)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(data);

        var dataBytes = Unicode.GetBytes(data);
        var protectedBytes = ProtectedData.Protect(dataBytes, _entropyProvider.Entropy, DataProtectionScope.LocalMachine);
        return ToBase64String(protectedBytes);
    }

    public byte[] EncryptWithAuthentication(string password, byte[] plainData)
    {
        // The password bytes come from the injected encoder, not UTF-16, so decryption needs the
        // same encoder.
        var passwordBytes = ConvertToBytes(password);
        return EncryptWithAuthentication(passwordBytes, plainData);
    }

    public byte[] DecryptWithAuthentication(string password, byte[] encryptedData)
    {
        var passwordBytes = ConvertToBytes(password);
        return DecryptWithAuthentication(passwordBytes, encryptedData);
    }

    // WARNING! If you modify some code of these two methods, modifyng the constant values here below will be mandatory
    // Authentication tag size: 16 bytes
    // Nonce size: 12 bytes
    // Salt size: 12 bytes

    private static ReadOnlySpan<byte> DeriveCryptographicMaterial(
        ReadOnlySpan<byte> password,
        ReadOnlySpan<byte> salt,
        uint keySizeBytes)
    {
        // The same password and salt always give the same 32-byte key, and a fresh salt gives a
        // fresh key. The iteration count and hash must match between encryption and decryption.
        using var rfc2898 = new Rfc2898DeriveBytes(password.ToArray(), salt.ToArray(), (int)_iterations, HashAlgorithmName.SHA256);
        return rfc2898.GetBytes((int)keySizeBytes);
    }

    private byte[] ConvertToBytes(string value) => _encoding.Encode(value);

    private byte[] EncryptWithAuthentication(byte[] password, byte[] plainData)
    {
        if (password != null && password.Length == 0)
        {
            throw new ArgumentException("Encryption password cannot be empty", nameof(password));
        }

        if (plainData != null && plainData.Length == 0)
        {
            throw new ArgumentException("Plain data to be encrypted cannot be empty", nameof(plainData));
        }

        // A new random nonce and salt on each call mean that encrypting the same data twice gives
        // different output.
        var nonce = _entropyProvider.GenerateRandomBytes(_nounceSizeBytes);
        var salt = _entropyProvider.GenerateRandomBytes(_saltSizeBytes);

        var tag = new byte[_tagSizeBytes];
        var cipherData = new byte[plainData.Length];

        var key = DeriveCryptographicMaterial(password, salt, _keySizeBytes);

        using var aesGcm = new AesGcm(key, (int)_tagSizeBytes);
        // The password bytes are also passed as associated data, so decryption fails unless the
        // same password bytes are supplied again.
        aesGcm.Encrypt(nonce, plainData, cipherData, tag, password);

        // The layout is nonce, tag, salt, ciphertext. For 100 plain bytes the result is
        // 12+16+12+100 = 140 bytes, with the tag at offset 12, the salt at 28 and the ciphertext
        // at 40.
        var encryptedData = new byte[nonce.Length + cipherData.Length + tag.Length + salt.Length];
        Buffer.BlockCopy(nonce.ToArray(), 0, encryptedData, 0, nonce.Length);
        Buffer.BlockCopy(tag, 0, encryptedData, nonce.Length, tag.Length);
        Buffer.BlockCopy(salt.ToArray(), 0, encryptedData, nonce.Length + tag.Length, salt.Length);
        Buffer.BlockCopy(cipherData, 0, encryptedData, nonce.Length + tag.Length + salt.Length, cipherData.Length);

        return encryptedData;
    }

    private static byte[] DecryptWithAuthentication(byte[] password, byte[] encryptedData)
    {
        if (password != null && password.Length == 0)
        {
            throw new ArgumentException("Decryption password cannot be empty", nameof(password));
        }

        if (encryptedData != null && encryptedData.Length == 0)
        {
            throw new ArgumentException("Encrypted data to be decrypted cannot be empty", nameof(encryptedData));
        }

        // The slices follow the layout that EncryptWithAuthentication writes: nonce [0,12), tag
        // [12,28), salt [28,40). Input shorter than 40 bytes makes the range throw.
        var nonce = encryptedData[..(int)_nounceSizeBytes];
        var tag = encryptedData[(int)_nounceSizeBytes..(int)(_nounceSizeBytes + _tagSizeBytes)];
        var salt = encryptedData[(int)(_nounceSizeBytes + _tagSizeBytes)..(int)(_nounceSizeBytes + _tagSizeBytes + _saltSizeBytes)];

        var cipherData = encryptedData[(int)(_nounceSizeBytes + _tagSizeBytes + _saltSizeBytes)..];
        var plainData = new byte[cipherData.Length];

        var key = DeriveCryptographicMaterial(password, salt, _keySizeBytes);

        using var aesGcm = new AesGcm(key, (int)_tagSizeBytes);
        // Throws a CryptographicException when the tag does not verify, such as with a wrong
        // password or altered bytes.
        aesGcm.Decrypt(nonce, cipherData, tag, plainData, password);

        return plainData;
    }
}
