/*
 * Converts between strings and byte arrays with UTF-8 in both directions, so decoding reverses
 * encoding.
 */
using System.Text;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

internal sealed class Encoder : IEncoder
{
    private readonly Encoding _encoder = Encoding.UTF8;

    public string Decode(byte[] input)
    {
        return _encoder.GetString(input);
    }

    public byte[] Encode(string input)
    {
        return _encoder.GetBytes(input);
    }
}
