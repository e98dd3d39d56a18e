using System.Globalization;
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// A cursor carries the zero-based page to read next; a request without a cursor reads page 0.
/// The page size always comes from the request.
/// </summary>
internal sealed class CursorService(ICursorSerializer serializer) : ICursorService
{
    private readonly ICursorSerializer _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));

    public string Encode(int page) => _serializer.Encode(page.ToString(CultureInfo.InvariantCulture));

    public (int Page, int PageSize) Decode(NextCursor nextCursor)
    {
        ArgumentNullException.ThrowIfNull(nextCursor);

        var page = string.IsNullOrEmpty(nextCursor.Cursor)
            ? 0
            : int.Parse(_serializer.Decode(nextCursor.Cursor), NumberStyles.None, CultureInfo.InvariantCulture);

        return (page, nextCursor.PageSize);
    }
}
