/*
 * Converts between strings and bytes; Encryption and Hashing use Encode.
 */
namespace Ixdalin.VALVOZA.Infrastructure.Services;

public interface IEncoder
{
    byte[] Encode(string input);

    string Decode(byte[] input);
}
