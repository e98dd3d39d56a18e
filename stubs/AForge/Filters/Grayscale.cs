// Stand-in for AForge.Imaging.Filters.Grayscale (library not served): weighted sum of the
// colour channels into a new 8 bpp grayscale bitmap.
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    public class Grayscale
    {
        public static class CommonAlgorithms
        {
            /// <summary>R-Y algorithm weights (0.5, 0.419, 0.081).</summary>
            public static readonly Grayscale RMY = new Grayscale(0.5000, 0.4190, 0.0810);
        }

        public readonly double RedCoefficient;
        public readonly double GreenCoefficient;
        public readonly double BlueCoefficient;

        public Grayscale(double cr, double cg, double cb)
        {
            RedCoefficient = cr;
            GreenCoefficient = cg;
            BlueCoefficient = cb;
        }

        /// <summary>Takes a 24 or 32 bpp colour image and returns a new 8 bpp image.</summary>
        public Bitmap Apply(Bitmap image)
        {
            if (image.PixelFormat == PixelFormat.Format8bppIndexed)
            {
                throw new UnsupportedImageFormatException("The image is grayscale already.");
            }
            PixelBuffer src = PixelBuffer.FromBitmap(image, false);
            PixelBuffer dst = new PixelBuffer(src.Width, src.Height, PixelFormat.Format8bppIndexed);
            for (int y = 0; y < src.Height; y++)
            {
                int s = y * src.Stride;
                int d = y * dst.Stride;
                for (int x = 0; x < src.Width; x++, s += src.BytesPerPixel, d++)
                {
                    // System.Drawing stores colour pixels as B, G, R(, A).
                    double v = RedCoefficient * src.Data[s + 2] + GreenCoefficient * src.Data[s + 1] + BlueCoefficient * src.Data[s];
                    dst.Data[d] = (byte)(v > 255 ? 255 : v);
                }
            }
            return dst.ToBitmap();
        }
    }
}
