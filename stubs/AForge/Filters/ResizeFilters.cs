// Stand-in for AForge.Imaging.Filters BaseResizeFilter, ResizeNearestNeighbor, ResizeBilinear and
// ResizeBicubic (library not served): scale an image to NewWidth x NewHeight.
using System;
using System.Drawing;

namespace AForge.Imaging.Filters
{
    public abstract class BaseResizeFilter
    {
        protected int newWidth;
        protected int newHeight;

        protected BaseResizeFilter(int newWidth, int newHeight)
        {
            this.newWidth = newWidth;
            this.newHeight = newHeight;
        }

        public int NewWidth { get { return newWidth; } set { newWidth = Math.Max(1, value); } }

        public int NewHeight { get { return newHeight; } set { newHeight = Math.Max(1, value); } }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer src = PixelBuffer.FromBitmap(image, false);
            PixelBuffer dst = new PixelBuffer(newWidth, newHeight, src.Format);
            double xFactor = (double)src.Width / newWidth;
            double yFactor = (double)src.Height / newHeight;
            for (int y = 0; y < newHeight; y++)
            {
                for (int x = 0; x < newWidth; x++)
                {
                    for (int c = 0; c < src.BytesPerPixel; c++)
                    {
                        double v = Sample(src, x * xFactor, y * yFactor, xFactor, yFactor, c);
                        dst.Data[y * dst.Stride + x * dst.BytesPerPixel + c] = (byte)Math.Max(0, Math.Min(255, v + 0.5));
                    }
                }
            }
            return dst.ToBitmap();
        }

        /// <summary>Value of channel c at source position (sx, sy).</summary>
        internal abstract double Sample(PixelBuffer src, double sx, double sy, double xFactor, double yFactor, int c);

        internal static double At(PixelBuffer src, int x, int y, int c)
        {
            x = Math.Max(0, Math.Min(src.Width - 1, x));
            y = Math.Max(0, Math.Min(src.Height - 1, y));
            return src.Data[y * src.Stride + x * src.BytesPerPixel + c];
        }
    }

    public class ResizeNearestNeighbor : BaseResizeFilter
    {
        public ResizeNearestNeighbor(int newWidth, int newHeight) : base(newWidth, newHeight) { }

        internal override double Sample(PixelBuffer src, double sx, double sy, double xFactor, double yFactor, int c)
        {
            return At(src, (int)sx, (int)sy, c);
        }
    }

    public class ResizeBilinear : BaseResizeFilter
    {
        public ResizeBilinear(int newWidth, int newHeight) : base(newWidth, newHeight) { }

        internal override double Sample(PixelBuffer src, double sx, double sy, double xFactor, double yFactor, int c)
        {
            int x0 = (int)sx, y0 = (int)sy;
            double fx = sx - x0, fy = sy - y0;
            return (1 - fy) * ((1 - fx) * At(src, x0, y0, c) + fx * At(src, x0 + 1, y0, c))
                 + fy * ((1 - fx) * At(src, x0, y0 + 1, c) + fx * At(src, x0 + 1, y0 + 1, c));
        }
    }

    public class ResizeBicubic : BaseResizeFilter
    {
        public ResizeBicubic(int newWidth, int newHeight) : base(newWidth, newHeight) { }

        internal override double Sample(PixelBuffer src, double sx, double sy, double xFactor, double yFactor, int c)
        {
            int x0 = (int)sx, y0 = (int)sy;
            double fx = sx - x0, fy = sy - y0;
            double v = 0;
            for (int m = -1; m <= 2; m++)
            {
                double wy = Kernel(m - fy);
                for (int n = -1; n <= 2; n++)
                {
                    v += wy * Kernel(n - fx) * At(src, x0 + n, y0 + m, c);
                }
            }
            return v;
        }

        /// <summary>Cubic convolution kernel with a = -0.5.</summary>
        private static double Kernel(double x)
        {
            x = Math.Abs(x);
            if (x <= 1) return (1.5 * x - 2.5) * x * x + 1;
            if (x < 2) return ((-0.5 * x + 2.5) * x - 4) * x + 2;
            return 0;
        }
    }
}
