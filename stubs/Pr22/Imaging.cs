// Stand-in for the Pr22.Imaging types of the Pr22 passport-reader SDK (see DocumentReaderDevice.cs).
using System.Drawing;

namespace Pr22.Imaging;

public enum Light
{
    White,
}

public enum PagePosition
{
    First,
}

/// <summary>
/// An image read from a document, kept as encoded image bytes.
/// </summary>
public class RawImage
{
    private readonly byte[] _data;

    public RawImage(byte[] data) => _data = data;

    public Bitmap ToBitmap() => new(new MemoryStream(_data));
}
