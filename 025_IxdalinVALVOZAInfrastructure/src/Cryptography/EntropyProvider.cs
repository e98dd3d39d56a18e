/*
 * Supplies a fixed entropy array and fresh bytes from the system cryptographic random generator.
 */
using System.Security.Cryptography;

namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

/// <summary>
/// Custom entropy
/// </summary>
internal sealed class EntropyProvider : IEntropyProvider
{
    // Custom entropy provided by developers
    private readonly byte[] _entropy = [0, 0, 0, 0, 0, 0];

    public byte[] Entropy => _entropy;

    public ReadOnlySpan<byte> GenerateRandomBytes(uint numberOfBytes)
    {
        // Each call allocates a new array, so returned spans never share memory.
        Span<byte> valueBytes = new byte[numberOfBytes];
        using var rng = RandomNumberGenerator.Create();
        rng.GetBytes(valueBytes);

        return valueBytes;
    }
}
