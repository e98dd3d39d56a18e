using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Defines methods for encoding and decoding cursor information.
/// </summary>
public interface ICursorService
{
    /// <summary>
    /// Encodes the specified page number into a string representation.
    /// </summary>
    /// <param name="page">The page number to encode.</param>
    /// <returns>A string representation of the encoded cursor for general purpose.</returns>
    string Encode(int page);

    /// <summary>
    /// Decodes the specified cursor to its original page number and page size.
    /// </summary>
    /// <param name="nextCursor">The cursor to be processed.</param>
    /// <returns>A tuple containing the decoded page number and page size.</returns>
    (int Page, int PageSize) Decode(NextCursor nextCursor);
}
