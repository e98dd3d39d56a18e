using System.Text;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Turns a cursor's text into an opaque Base64 token and back.
/// </summary>
internal sealed class CursorSerializer : ICursorSerializer
{
    public string Encode(string plainText) => Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));

    public string Decode(string encodedText) => Encoding.UTF8.GetString(Convert.FromBase64String(encodedText));
}
