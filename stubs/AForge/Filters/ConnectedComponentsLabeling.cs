// Stand-in for AForge.Imaging.Filters.ConnectedComponentsLabeling (library not served): labels
// 8-connected non-black regions of an image and paints each region in its own colour (24 bpp).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace AForge.Imaging.Filters
{
    public class ConnectedComponentsLabeling
    {
        private static readonly Color[] colors_ =
        {
            Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Violet, Color.Brown, Color.Olive, Color.Cyan,
            Color.Magenta, Color.Gold, Color.Indigo, Color.Ivory, Color.HotPink, Color.DarkRed, Color.DarkGreen, Color.DarkBlue,
        };

        private int objectCount_;

        /// <summary>Number of regions found by the last Apply.</summary>
        public int ObjectCount { get { return objectCount_; } }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer src = PixelBuffer.FromBitmap(image, false);
            int w = src.Width, h = src.Height;
            int[] labels = new int[w * h];
            int label = 0;
            Stack<int> stack = new Stack<int>();
            for (int i = 0; i < w * h; i++)
            {
                if (labels[i] != 0 || IsBackground(src, i % w, i / w)) continue;
                labels[i] = ++label;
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
                            if (labels[n] == 0 && !IsBackground(src, nx, ny))
                            {
                                labels[n] = label;
                                stack.Push(n);
                            }
                        }
                    }
                }
            }
            objectCount_ = label;

            PixelBuffer dst = new PixelBuffer(w, h, PixelFormat.Format24bppRgb);
            for (int i = 0; i < w * h; i++)
            {
                if (labels[i] == 0) continue;
                Color c = colors_[(labels[i] - 1) % colors_.Length];
                int d = (i / w) * dst.Stride + (i % w) * 3;
                dst.Data[d] = c.B;
                dst.Data[d + 1] = c.G;
                dst.Data[d + 2] = c.R;
            }
            return dst.ToBitmap();
        }

        private static bool IsBackground(PixelBuffer src, int x, int y)
        {
            int s = y * src.Stride + x * src.BytesPerPixel;
            for (int c = 0; c < System.Math.Min(3, src.BytesPerPixel); c++)
            {
                if (src.Data[s + c] != 0) return false;
            }
            return true;
        }
    }
}
