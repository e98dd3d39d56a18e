// Stand-in for ZXing.Net.Bindings.Windows.Compatibility (not served): the BitmapRenderer its callers use,
// drawing a ZXing.Net BitMatrix into a System.Drawing bitmap (System.Drawing runs on Windows only).
using System.Drawing;
using System.Drawing.Imaging;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Windows.Compatibility
{
    /// <summary>
    /// Renders a bit matrix as a black-on-white bitmap, one matrix module per pixel.
    /// </summary>
    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Color Foreground { get; set; } = Color.Black;
        public Color Background { get; set; } = Color.White;

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, new EncodingOptions());
        }

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var bitmap = new Bitmap(matrix.Width, matrix.Height, PixelFormat.Format32bppArgb);
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    bitmap.SetPixel(x, y, matrix[x, y] ? Foreground : Background);
                }
            }
            return bitmap;
        }
    }
}
