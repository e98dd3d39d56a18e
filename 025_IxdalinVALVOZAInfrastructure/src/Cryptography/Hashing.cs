using System.Security.Cryptography;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.AspNetCore.Identity;

namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

/// <summary>
/// Provides salted password hashing plus an HMAC-SHA256 hash keyed with the shared entropy, for
/// values that must be looked up.
/// </summary>
internal sealed class Hashing : IHashing
{
    private readonly IEntropyProvider _entropyProvider;
    private readonly IPasswordHasher<string> _hasher;
    private readonly IEncoder _encoding;

    public Hashing(IEntropyProvider entropyProvider, IPasswordHasher<string> hasher, IEncoder encoding)
    {
        _entropyProvider = entropyProvider ?? throw new ArgumentNullException(nameof(entropyProvider));
        _hasher = hasher ?? throw new ArgumentNullException(nameof(hasher));
        _encoding = encoding ?? throw new ArgumentNullException(nameof(encoding));
    }

    // WARNING this generates always different ciphertext on same input (because of salt based algorithm). Use only if that's what you need
    public string Hash(string plainText) => _hasher.HashPassword(string.Empty, plainText);

    /// <summary>
    /// Both Success and SuccessRehashNeeded count as a match; only Failed returns false.
    /// </summary>
    public bool CompareWithHashedString(string hash, string plainText) => _hasher.VerifyHashedPassword(string.Empty, hash, plainText) != PasswordVerificationResult.Failed;

    /// <summary>
    /// This is the hashing method to use when you need to save something in database that you will want to lookup
    /// the same hash will be generated for equal inputs
    /// </summary>
    /// <param name="input">value to hash</param>
    public string DeterministicHash(string input)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(input);

        using HMACSHA256 hmac = new(_entropyProvider.Entropy);

        // The result is Base64 of 32 HMAC bytes, which is 44 characters. Changing the encoder or
        // the entropy changes every stored lookup hash.
        byte[] dataToHash = _encoding.Encode(input);
        return Convert.ToBase64String(hmac.ComputeHash(dataToHash));
    }
}
