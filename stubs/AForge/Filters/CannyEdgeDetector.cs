// Stand-in for AForge.Imaging.Filters.CannyEdgeDetector (library not served): Gaussian blur,
// Sobel gradient, non-maximum suppression and hysteresis on an 8 bpp grayscale image; the
// result is a new 8 bpp image with edges at 255.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    public class CannyEdgeDetector
    {
        private byte lowThreshold_ = 20;
        private byte highThreshold_ = 100;
        private double sigma_ = 1.4;
        private int size_ = 5;

        public byte LowThreshold { get { return lowThreshold_; } set { lowThreshold_ = value; } }

        public byte HighThreshold { get { return highThreshold_; } set { highThreshold_ = value; } }

        public double GaussianSigma { get { return sigma_; } set { sigma_ = Math.Max(0.5, Math.Min(5.0, value)); } }

        /// <summary>Kernel size of the blur, odd, 3 to 21.</summary>
        public int GaussianSize { get { return size_; } set { size_ = Math.Max(3, Math.Min(21, value | 1)); } }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer src = PixelBuffer.FromBitmap(image, true);
            int w = src.Width, h = src.Height;
            double[] blurred = Blur(src, w, h);

            // Sobel gradient and its direction class (0: horizontal, 1: 45, 2: vertical, 3: 135 degrees).
            double[] magnitude = new double[w * h];
            byte[] direction = new byte[w * h];
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    double gx = blurred[i - w + 1] + 2 * blurred[i + 1] + blurred[i + w + 1]
                              - blurred[i - w - 1] - 2 * blurred[i - 1] - blurred[i + w - 1];
                    double gy = blurred[i + w - 1] + 2 * blurred[i + w] + blurred[i + w + 1]
                              - blurred[i - w - 1] - 2 * blurred[i - w] - blurred[i - w + 1];
                    magnitude[i] = Math.Sqrt(gx * gx + gy * gy);
                    double angle = Math.Atan2(gy, gx) * 180 / Math.PI;
                    if (angle < 0) angle += 180;
                    direction[i] = (byte)(angle < 22.5 || angle >= 157.5 ? 0 : angle < 67.5 ? 1 : angle < 112.5 ? 2 : 3);
                }
            }

            // Non-maximum suppression across the gradient direction.
            double[] thin = new double[w * h];
            for (int y = 1; y < h - 1; y++)
            {
                for (int x = 1; x < w - 1; x++)
                {
                    int i = y * w + x;
                    double m = magnitude[i];
                    double a, b;
                    switch (direction[i])
                    {
                        case 0: a = magnitude[i - 1]; b = magnitude[i + 1]; break;
                        case 1: a = magnitude[i - w - 1]; b = magnitude[i + w + 1]; break;
                        case 2: a = magnitude[i - w]; b = magnitude[i + w]; break;
                        default: a = magnitude[i - w + 1]; b = magnitude[i + w - 1]; break;
                    }
                    if (m >= a && m > b)
                    {
                        thin[i] = m;
                    }
                }
            }

            // Hysteresis: strong edges seed, weak edges connected to them are kept.
            PixelBuffer dst = new PixelBuffer(w, h, PixelFormat.Format8bppIndexed);
            Stack<int> stack = new Stack<int>();
            for (int i = 0; i < w * h; i++)
            {
                if (thin[i] >= highThreshold_ && dst.Data[(i / w) * dst.Stride + i % w] == 0)
                {
                    dst.Data[(i / w) * dst.Stride + i % w] = 255;
                    stack.Push(i);
                    while (stack.Count > 0)
                    {
                        int c = stack.Pop();
                        int cx = c % w, cy = c / w;
                        for (int dy = -1; dy <= 1; dy++)
                        {
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                int nx = cx + dx, ny = cy + dy;
                                if (nx < 0 || ny < 0 || nx >= w || ny >= h) continue;
                                int n = ny * w + nx;
                                int d = ny * dst.Stride + nx;
                                if (dst.Data[d] == 0 && thin[n] > lowThreshold_)
                                {
                                    dst.Data[d] = 255;
                                    stack.Push(n);
                                }
                            }
                        }
                    }
                }
            }
            return dst.ToBitmap();
        }

        private double[] Blur(PixelBuffer src, int w, int h)
        {
            int r = size_ / 2;
            double[] kernel = new double[2 * r + 1];
            double sum = 0;
            for (int k = -r; k <= r; k++)
            {
                kernel[k + r] = Math.Exp(-(k * k) / (2 * sigma_ * sigma_));
                sum += kernel[k + r];
            }
            for (int k = 0; k < kernel.Length; k++)
            {
                kernel[k] /= sum;
            }
            double[] tmp = new double[w * h];
            double[] result = new double[w * h];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -r; k <= r; k++)
                    {
                        int xx = Math.Max(0, Math.Min(w - 1, x + k));
                        v += kernel[k + r] * src.Data[y * src.Stride + xx];
                    }
                    tmp[y * w + x] = v;
                }
            }
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    double v = 0;
                    for (int k = -r; k <= r; k++)
                    {
                        int yy = Math.Max(0, Math.Min(h - 1, y + k));
                        v += kernel[k + r] * tmp[yy * w + x];
                    }
                    result[y * w + x] = v;
                }
            }
            return result;
        }
    }
}
