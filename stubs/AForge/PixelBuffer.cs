// Part of the AForge stand-in (library not served): copies System.Drawing bitmaps to and from
// byte buffers so the filters can do their pixel work in managed code.
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging
{
    internal sealed class PixelBuffer
    {
        internal int Width;
        internal int Height;
        internal int Stride;
        internal int BytesPerPixel;
        internal PixelFormat Format;
        internal byte[] Data;

        internal PixelBuffer(int width, int height, PixelFormat format)
        {
            Width = width;
            Height = height;
            Format = format;
            BytesPerPixel = Image.GetPixelFormatSize(format) / 8;
            Stride = ((width * BytesPerPixel) + 3) & ~3;
            Data = new byte[Stride * height];
        }

        /// <summary>Reads an 8 bpp indexed, 24 bpp or 32 bpp bitmap; other formats are refused.</summary>
        internal static PixelBuffer FromBitmap(Bitmap image, bool grayscaleOnly)
        {
            PixelFormat format = image.PixelFormat;
            bool gray = format == PixelFormat.Format8bppIndexed;
            bool color = format == PixelFormat.Format24bppRgb || format == PixelFormat.Format32bppRgb || format == PixelFormat.Format32bppArgb;
            if (!gray && (grayscaleOnly || !color))
            {
                throw new UnsupportedImageFormatException("Unsupported pixel format " + format + " of the source image.");
            }
            PixelBuffer buffer = new PixelBuffer(image.Width, image.Height, format);
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, format);
            try
            {
                for (int y = 0; y < buffer.Height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, buffer.Data, y * buffer.Stride, buffer.Width * buffer.BytesPerPixel);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
            return buffer;
        }

        internal Bitmap ToBitmap()
        {
            Bitmap image = new Bitmap(Width, Height, Format);
            if (Format == PixelFormat.Format8bppIndexed)
            {
                SetGrayscalePalette(image);
            }
            WriteTo(image);
            return image;
        }

        internal void WriteTo(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, Format);
            try
            {
                for (int y = 0; y < Height; y++)
                {
                    Marshal.Copy(Data, y * Stride, data.Scan0 + y * data.Stride, Width * BytesPerPixel);
                }
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        internal static void SetGrayscalePalette(Bitmap image)
        {
            ColorPalette palette = image.Palette;
            for (int i = 0; i < 256; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }
            image.Palette = palette;
        }
    }
}
