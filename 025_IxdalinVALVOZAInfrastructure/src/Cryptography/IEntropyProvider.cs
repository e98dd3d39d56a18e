/*
 * Defines a fixed entropy array and a source of fresh random bytes.
 */
namespace Ixdalin.VALVOZA.Infrastructure.Cryptography;

public interface IEntropyProvider
{
    byte[] Entropy { get; }

    ReadOnlySpan<byte> GenerateRandomBytes(uint numberOfBytes);
}
