namespace Ixdalin.VALVOZA.Infrastructure.Services;

/// <summary>
/// IsCompressedData must recognise Compress output, so callers can tell whether stored bytes need
/// Decompress before use. Decompress should invert both Compress overloads.
/// </summary>
public interface IDataCompressor
{
    /// <summary>
    /// Compress
    /// </summary>
    /// <param name="data">Data to be compressed</param>
    /// <returns>Returns the compressed data</returns>
    byte[] Compress(byte[] data);

    /// <summary>
    /// Compress
    /// </summary>
    /// <param name="data">Data to be compressed</param>
    /// <returns>Returns the compressed data</returns>
    byte[] Compress(string data);

    /// <summary>
    /// Decompress
    /// </summary>
    /// <param name="data">Data to be decompressed</param>
    /// <returns>Returns the decompressed data</returns>
    byte[] Decompress(byte[] data);

    /// <summary>
    /// Check if The data is compressed.
    /// </summary>
    /// <param name="data">Data to be checked</param>
    /// <returns>True if the data is detected as compressed, otherwise false</returns>
    bool IsCompressedData(byte[] data);
}
