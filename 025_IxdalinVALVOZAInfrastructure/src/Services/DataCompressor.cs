/*
 * Compresses strings or byte arrays into LZ4 frames and expands them again, working entirely
 * through in-memory streams. Strings are turned into bytes by the injected encoder before they are
 * compressed. IsCompressedData tells frame data apart from plain data by looking at its first four
 * bytes.
 */
using K4os.Compression.LZ4;
using K4os.Compression.LZ4.Streams;
using System;
using System.IO;
using System.Linq;

namespace Ixdalin.VALVOZA.Infrastructure.Services;

/// <summary>
/// LZ4 compression service for data.
/// </summary>
internal sealed class DataCompressor : IDataCompressor
{
    private const int _magicNumber = 0x184D2204;   // stream header for LZ4 format
    private readonly IEncoder _encoder;

    public DataCompressor(IEncoder encoder)
    {
        _encoder = encoder ?? throw new ArgumentNullException(nameof(encoder));
    }

    public byte[] Compress(string data)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(data);

        var input = _encoder.Encode(data);
        return Compress(input);
    }

    public byte[] Compress(byte[] data)
    {
        ValidateArgument(data);

        using var inputStream = new MemoryStream(data);
        using var outputStream = new MemoryStream();
        // The encoder stream is disposed before ToArray is called, so the end of the frame is
        // written. Disposing it also closes outputStream, and MemoryStream.ToArray still works
        // after that.
        using (var encoderStream = LZ4Stream.Encode(outputStream, LZ4Level.L10_OPT, 0, leaveOpen: false))
        {
            inputStream.CopyTo(encoderStream);
        }

        return outputStream.ToArray();
    }

    public byte[] Decompress(byte[] data)
    {
        ValidateArgument(data);

        using var inputStream = new MemoryStream(data);
        using var decoderStream = LZ4Stream.Decode(inputStream);
        using var outputStream = new MemoryStream();
        decoderStream.CopyTo(outputStream);

        return outputStream.ToArray();
    }

    public bool IsCompressedData(byte[] data)
    {
        var bytes = data.Take(4).ToArray();
        // The four bytes are read in the machine's byte order, while an LZ4 frame stores its magic
        // number little-endian.
        var value = BitConverter.ToInt32(bytes);

        return value.Equals(_magicNumber);
    }

    private static void ValidateArgument(byte[] data)
    {
        // Only an empty array is rejected here, and it is rejected with ArgumentNullException. A
        // null array passes this check.
        if (data is not null && data.Length == 0)
        {
            throw new ArgumentNullException(nameof(data));
        }
    }
}
